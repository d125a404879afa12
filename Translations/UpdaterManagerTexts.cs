/*
 * Holds the updater's status messages, error texts and button labels in five languages and hands
 * them out by ID. As with the settings table, the private constructor appends each entry to a list
 * of IDs and to a matching list of Rows. GetRow maps an ID to its position and returns the Row
 * stored at that position. Callers reach the only instance through Instance, which triggers
 * construction on first use. Lookups never change the lists, so after construction the content is
 * fixed unless a caller edits the public lists.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Translations
{
		public sealed class UpdaterManagerTexts: DB
	    {
			private UpdaterManagerTexts() 
			{		        
				// Rows are appended in source order, so noConnexion is index 0 and connecting is
				// index 1; the 33 calls give both lists 33 entries. Arguments run ID, en, fr, es,
				// it, pl.
				AddRow("noConnexion", "Impossible to establish a connection to the Internet", "Impossible d'établir une connexion à internet", "Imposible establecer conexión con Internet","Impossibile stabilire alcuna connessione a Internet", "Nie można nawiązać połączenia z internetem");
				AddRow("connecting", "Retrieving data", "Obtention des données", "Obteniendo datos", "Recupero dati", "Pobieranie danych");
				AddRow("unavailableAll", "This game is not available at the moment", "Ce jeu n'est pas disponible pour le moment", "Este juego no está disponible en estos momentos", "Questo gioco non è al momento disponibile", "Ta gra nie jest w tym momencie dostępna");
				AddRow("unavailable", "This game is not available for your computer at the moment", "Ce jeu n'est pas disponible pour votre ordinateur pour le moment", "Este juego no está disponible para tu ordenador en estos momentos", "Questo gioco non è al momento disponibile per il tuo computer", "Ta gra nie jest w tym momencie dostępna dla twojego komputera");
				AddRow("unavPerms", "This game is not available through this channel because you don't have enough permissions to download this version of the game", "Jeu indisponible sur ce canal. Vous nous ne possédez pas les permissions requises pour télécharger cette version du jeu.", "Este juego no está disponible en este canal porque no tienes suficientes permisos para descargar esta versión del juego", "Il gioco non è disponibile attraverso questo canale poiché non possiedi abbastanza permessi per scaricare questa versione del gioco", "Ta gra nie jest dostępna w tym kanale, ponieważ nie posiadasz wystarczających uprawnień, aby pobrać tę wersję gry");
				// The newline escapes put the question on a second line; trimming in Row only
				// touches the ends, so they survive.
				AddRow("uninstalled", "This game isn't installed in your computer\nDo you wish to install it?", "Ce jeu n'est pas installé sur votre ordinateur\nSouhaitez vous l'installer ?", "Este juego no está instalado en tu ordenador\n¿Quieres instalarlo ahora?", "Questo gioco non è installato nel tuo computer\nDesideri installarlo?", "Ta gra nie jest zainstalowana na twoim komputerze\nCzy chcesz ją zainstalować?");
				AddRow("updated", "Your game is updated to the latest version\nInstalled version:", "Votre jeu est à jour.\nVersion installée :", "Tu juego está actualizado a la última versión\nVersión actual:", "Il tuo gioco è aggiornato all'ultima versione\nVersione installata:", "Twoja gra jest zaktualizowana do najnowszej wersji\nBieżąca wersja:");
				AddRow("obsolete", "You're not running the latest version", "Vous n'utilisez pas la dernière version", "No estás usando la última versión", "Non stai eseguendo l'ultima versione","Nie masz najnowszej wersji");
				// {cur} and {lat} are kept as literal markers in every language; this class does
				// no substitution.
				AddRow("obsoleteCurLat", "Current: {cur} → Latest: {lat}", "Actuelle : {cur} → Dernière : {lat}", "Actual: {cur} → Última: {lat}", "Attuale: {cur} → Più recente: {lat}", "Bieżąca: {cur} → Najnowsza: {lat}");
				AddRow("obsoletePatchAv", "patch available", "patch disponible", "parche disponible","patch disponibile", "dostępna łatka");
				AddRow("obsoletePatch", "patch", "patch", "parche", "patch","łatka");
				AddRow("downloadPrepare", "Calculating files required for download... (this might take a minute)", "Calcul des fichiers requis pour le téléchargement... (cela pourra prendre une petite minute)", "Calculando archivos requeridos para descarga... (puede tardar un minuto)", "Calcolando i file richiesti per il download... (potrebbe richiedere un minuto)", "Zliczanie plików do pobrania...\n(to może zająć chwilę)");
				AddRow("downloading", "Downloading version", "Téléchargement version", "Descargando versión", "Download versione", "Pobieranie wersji");
				AddRow("downloadingPaused", "paused", "en pause", "pausado", "in pausa", "wstrzymano");
				AddRow("installing", "Installation in progress ({lat}). This may take several minutes.", "Installation en cours ({lat}). Cela peut prendre quelques minutes.", "Instalación en curso {lat}. Esto puede tardar varios minutos.", "Installazione in corso ({lat}). Ciò potrebbe durare alcuni minuti.", "Instalacja w toku ({lat}). Może to zająć kilka minut.");
				AddRow("installed", "Installation finished", "Installation terminée", "Instalación finalizada", "Installazione terminata", "Instalacja zakończona");
				AddRow("newer", "Your version ({cur}) is newer than the latest available ({lat}).", "Votre version ({cur}) est plus récente que la dernière disponible ({lat}).", "Tu versión ({cur}) es más nueva que la última disponible ({lat}).", "La tua versione ({cur}) è più recente dell'ultima disponibile ({lat}).", "Używasz nieopublikowanej wersji gry");
				AddRow("error", "An error has occurred during the download", "Une erreur s'est produite pendant le téléchargement", "Ha ocurrido un error durante la descarga", "Si è verificato un errore durante la fase di download", "Podczas pobierania wystąpił błąd");
				AddRow("deprecated", "Please update Kolossus", "Merci de mettre à jour Kolossus", "Por favor actualiza Kolossus", "Per favore, aggiorna il Kolossus", "Proszę zaktualizować Kolossusa");
				// IDs are compared case-sensitively by Contains and IndexOf, so a lookup must
				// match the exact spelling, such as refresh rather than Refresh.
				AddRow("refresh", "REFRESH", "ACTUALISER", "REFRESCAR", "RICARICA", "ODŚWIEŻ");
				AddRow("play", "PLAY", "JOUER", "JUGAR", "GIOCA", "GRAJ");
				AddRow("install", "INSTALL", "INSTALLER", "INSTALAR", "INSTALLA", "INSTALUJ");
				AddRow("uninstall", "UNINSTALL", "DÉSINSTALLER", "DESINSTALAR", "DISINSTALLA", "ODINSTALUJ");
				AddRow("update", "UPDATE", "METTRE À JOUR", "ACTUALIZAR", "AGGIORNA", "ZAKTUALIZUJ");
				AddRow("repair", "Verify integrity of game files", "Vérifier l'intégrité des fichiers de jeu", "Verificar integridad de archivos del juego", "Verifica l'integrità dei file di gioco", "Zweryfikuj integralność plików gry");
				AddRow("cleanupdate", "Force clean update", "Forcer la mise à jour", "Forzar actualización limpia", "Forza un aggiornamento pulito", "Wymuś czystą aktualizację");
				AddRow("reinstall", "REINSTALL", "RÉINSTALLER", "REINSTALAR", "REINSTALLA","REINSTALUJ");
				AddRow("dlErrIncomplete", "Download incomplete", "Téléchargement incomplet", "Descarga incompleta", "Download incompleto","Pobieranie niekompletne");
				AddRow("dlCancelled", "Download cancelled", "Telechargement annulé", "Descarga cancelada", "Download cancellato","Pobieranie anulowane");
				AddRow("errNoFile", "Cannot find the downloaded build", "Impossible de trouver la build téléchargée", "No se puede encontrar el juego descargado", "Non è possibile trovare la versione scaricata","Nie można znaleźć pobranego buildu");
				AddRow("errInvalidFile", "The downloaded build is invalid", "La build téléchargée est invalide", "El juego descargado no es válido", "La versione scaricata non è valida","Pobrany build jest niepoprawny");
				AddRow("errCantDeleteOld", "Cannot remove an older installation", "Impossible d'enlever une ancienne installation", "No se puede eliminar una instalación anterior", "Non è possibile rimuovere un'installazione precedente", "Nie można usunąć starej instalacji");
				AddRow("errCantRename", "Cannot move the current installation to temporary storage", "Impossible de déplacer l'installation en cours vers un lieu de stockage temporaire", "No se puede mover la instalación actual a almacenamiento temporal", "Non è possibile spostare l'installazione attuale su una memoria temporanea", "Nie można przenieść aktualnej instalacji do tymczasowej lokalizacji");
			}


		    /// <summary>
		    /// Unknown IDs are logged with the table name and yield null, so callers must check the
		    /// result before reading a language. A null ID is not found either and is logged with
		    /// an empty name. Example: GetRow("connecting") passes Contains, IndexOf gives 1, and
		    /// Rows[1].GetStringData("fr") is Obtention des données.
		    /// </summary>
		    public Row GetRow(string in_RowString)
		    {
		      Row result = null;

		      if (!rowIDs.Contains(in_RowString))
		      {
		        Debug.LogError("\"" + in_RowString + "\" is not a member of the \"UpdaterManagerTexts\" IDs enumeration.");

		      }
		      else
		      {
		        // IndexOf returns the first match, so a second AddRow with an existing ID would be
		        // unreachable through GetRow.
		        result = Rows[rowIDs.IndexOf(in_RowString)];
		      }
			  return result;
		   }

		   /// <summary>
		   /// Called only from the constructor. It does not check for duplicate IDs, and the ID is
		   /// stored untrimmed in rowIDs but trimmed inside the Row.
		   /// </summary>
		   private void AddRow(string ID, string en, string fr, string es, string it, string pl)
		   {
		      // The ID must be appended in the same step as its Row so that equal positions keep
		      // pointing at the same entry.
		      rowIDs.Add(ID);
		      Rows.Add(new Row(ID, en, fr, es, it, pl));
		   }

		   /// <summary>
		   /// Every read returns the same object; no second table can be built because the
		   /// constructor is private.
		   /// </summary>
		   public static UpdaterManagerTexts Instance
		   {
		      get
		      {
		          return NestedDB.instance;
		      }
		    }

		    private class NestedDB
		    {

		        /// <summary>
		        /// Declaring a static constructor makes the runtime initialize this holder on its
		        /// first use rather than at any earlier point, which delays building the table
		        /// until Instance is read.
		        /// </summary>
		        static NestedDB()
		        {
		        }

		        /// <summary>
		        /// The runtime runs this initializer once per application domain, so all callers
		        /// share one set of lists.
		        /// </summary>
		        internal static readonly UpdaterManagerTexts instance = new UpdaterManagerTexts();
		    }

		    /// <summary>
		    /// Setting this property swaps only the ID list and leaves Rows untouched. The new list
		    /// must match Rows entry for entry, or GetRow will return the wrong Row or throw on an
		    /// index past the end of Rows.
		    /// </summary>
		    public List<string> rowIDs
		    {
		      get
		      {
		        return this._rowIDs;
		      }
		      set
		      {
		        this._rowIDs = value;
		      }
		    }

		    /// <summary>
		    /// Rows and _rowIDs are public and mutable, and they are read by index together, so any
		    /// edit to one needs the same edit to the other.
		    /// </summary>
		    public List<Row> Rows = new List<Row>();
		    public List<string> _rowIDs = new List<string>();	
	}
}

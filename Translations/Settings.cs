/*
 * Builds a fixed table of settings-screen texts in five languages, once, and looks rows up by ID.
 * The private constructor fills two parallel lists through AddRow, so position i in the ID list
 * names the Row at position i in Rows. GetRow finds an ID's position and reads Rows there. The
 * single instance is created when Instance is first read, through the nested holder class.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Translations
{
		public sealed class Settings: DB
	    {
			private Settings() 
			{		        
								// Field initializers run before this body, so both lists exist
								// when the first AddRow call appends to them; the argument order
								// is ID, then en, fr, es, it, pl.
								AddRow("settings", "Settings", "Paramètres", "Opciones", "Impostazioni", "Ustawienia");
				AddRow("discordRPC", "Data shared on Discord", "Données partagées sur Discord", "Datos compartidos en Discord", "Dati condivisi su Discord", "Dane udostępniane na Discordzie");
				AddRow("discord_running", "Discord: running", "Discord: en cours d'execution", "Discord: ejecutándose", "Discord: in esecuzione", "Discord: uruchomiony");
				AddRow("discord_notRunning", "Discord: not running", "Discord: n'est pas en cours d'execution", "Discord: no se está ejecutando", "Discord: non è in esecuzione", "Discord: wyłączony");
				AddRow("discordRPC_enabled", "Share Rich Presence data", "Partager données de Rich Presence", "Compartir datos de Rich Presence", "Condividi i dati Presenza Ricca", "Udostępniaj dane Rich Presence");
				AddRow("discordRPC_down", "Game being downloaded", "Jeu en cours de téléchargement", "Juego que se descarga", "Gioco in fase di download", "Gra w trakcie pobierania");
				AddRow("discordRPC_downInfo", "Additional download details", "Détails du téléchargement", "Detalles de la descarga", "Info addizionali del download", "Szczegóły pobierania");
				AddRow("discordRPC_upd", "Launcher being updated", "Launcher en cours de mise à jour", "Actualizaciones del Launcher", "Launcher in fase di aggiornamento", "Launcher w trakcie aktualizacji");
				AddRow("discordRPC_updInfo", "Update details", "Détails de la mise à jour", "Detalles de las actualizaciones", "Dettagli dell'aggiornamento", "Szczegóły aktualizacji");
				AddRow("discordRPC_playing", "Game being played", "Jeu en cours d'execution", "Juego que se ejecuta", "Gioco in esecuzione", "W trakcie gry");
				AddRow("discordRPC_playTime", "Game playing time", "Temps de la session de jeu", "Tiempo de juego", "Tempo della sessione di gioco", "Czas trwania aktualnej sesji gry");
				AddRow("languageSelection", "LANGUAGE SELECTION", "SELECTION DE LA LANGUE", "SELECCIÓN DE IDIOMA", "SELEZIONA LA LINGUA", "WYBÓR JĘZYKA");
				AddRow("closeAfterPlay", "Close Kolossus on game start", "Fermer le Kolossus au lançement du jeu", "Cerrar Kolossus mientras juego", "Chiudi il Kolossus all'avvio del gioco", "Zamknij Kolossus'a po włączeniu gry");
				AddRow("autoRefresh", "Auto-Refresh", "Rafraîchissement auto", "Refrescar autom.", "Ricarica autom.", "Auto-Odświeżanie");
				AddRow("autoRefresh_Never", "Never", "Jamais", "Nunca", "Mai", "Nigdy");
				AddRow("autoRefresh_singular", "Every minute", "Chaque minute", "Cada minuto", "Ogni minuto", "Co minutę");
				// {min} stays as literal text in every language; nothing in this class replaces
				// it.
				AddRow("autoRefresh_Time", "Every {min} minutes", "Chaque {min} minutes", "Cada {min} minutos", "Ogni {min} minuti", "Co {min} minut");
				AddRow("quality", "Quality", "Qualité", "Calidad", "Qualità", "Jakość");
				// The _0, _1 and _2 suffixes form a numbered series; quality_1 lands at index 19
				// and its es text is Media.
				AddRow("quality_0", "Low", "Moyenne", "Baja", "Bassa", "Niska");
				AddRow("quality_1", "Medium", "Normale", "Media", "Media", "Średnia");
				AddRow("quality_2", "High", "Elevée", "Alta", "Alta", "Wysoka");
				AddRow("about", "About the Kolossus Launcher", "A propos du Kolossus Launcher", "Acerca del Kolossus Launcher", "Riguardo il Kolossus Launcher", "O Kolossus Launcher");
				AddRow("discord_off", "Orlo's Code Lyoko Fangames - Official server", "Fangames Code Lyoko d'Orlo - Serveur officiel", "Orlo's Code Lyoko FanGames - Servidor Oficial", "Orlo's Code Lyoko Fangames - Server ufficiale", "Orlo's Code Lyoko Fangames - Oficjalny serwer");
				AddRow("discord_help", "IFSCL: Help - Fan server", "IFSCL: Help - Serveur de fans", "IFSCL: Help - Servidor fan", "IFSCL: Help - Fan server", "IFSCL: Help - Serwer fanowski");

			}


		    /// <summary>
		    /// Returns null, after logging, for an unknown or null ID. Both Contains and IndexOf
		    /// scan the list, and a duplicate ID would resolve to the first row added. Example:
		    /// GetRow("about") finds index 21 and returns that row.
		    /// </summary>
		    public Row GetRow(string in_RowString)
		    {
		      Row result = null;

		      if (!rowIDs.Contains(in_RowString))
		      {
		        Debug.LogError("\"" + in_RowString + "\" is not a member of the \"Settings\" IDs enumeration.");

		      }
		      else
		      {
		        result = Rows[rowIDs.IndexOf(in_RowString)];
		      }
			  return result;
		   }

		   private void AddRow(string ID, string en, string fr, string es, string it, string pl)
		   {
		      // Both appends must stay paired; adding to only one list would shift every later ID
		      // onto the wrong Row.
		      rowIDs.Add(ID);
		      Rows.Add(new Row(ID, en, fr, es, it, pl));
		   }

		   public static Settings Instance
		   {
		      get
		      {
		          return NestedDB.instance;
		      }
		    }

		    private class NestedDB
		    {

		        /// <summary>
		        /// The empty static constructor keeps the runtime from creating the instance early,
		        /// so the table is built on the first read of Instance, and only once.
		        /// </summary>
		        static NestedDB()
		        {
		        }

		        internal static readonly Settings instance = new Settings();
		    }

		    /// <summary>
		    /// A list assigned here replaces the lookup keys but not Rows, so it must keep the same
		    /// order and length as Rows for GetRow to index correctly.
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

		    public List<Row> Rows = new List<Row>();
		    public List<string> _rowIDs = new List<string>();	
	}
}

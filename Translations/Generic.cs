/*
 * Holds the shared texts in two lists filled in step, rowIDs and Rows, so an ID's index in one
 * gives its row in the other. The single instance is built on first use of Instance and reached
 * through Localization.getGeneric.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Translations
{
	/// <summary>
	/// Singleton table of texts shared by many screens: buttons and side-button labels (IDs are SideButton.typeStr), in the same shape as Settings.
	/// </summary>
	public sealed class Generic: DB
	{
		private Generic()
		{
			// Each AddRow takes the ID, then the texts in en, fr, es, it and pl order, the codes
			// Localization.language uses.
			AddRow("cancel", "Cancel", "Annuler", "Cancelar", "Annulla", "Anuluj");
			AddRow("back", "Back", "Retour", "Volver", "Indietro", "Wstecz");
			AddRow("yes", "Yes", "Oui", "Sí", "Sì", "Tak");
			AddRow("no", "No", "Non", "No", "No", "Nie");
			AddRow("ok", "OK", "OK", "Aceptar", "OK", "OK");
			AddRow("changelog", "Changelog", "Changelog", "Changelog", "Changelog", "Changelog");
			AddRow("website", "Website", "Site web", "Sitio web", "Sito web", "Strona internetowa");
			AddRow("discord", "Discord", "Discord", "Discord", "Discord", "Discord");
			AddRow("youtube", "YouTube", "YouTube", "YouTube", "YouTube", "YouTube");
			AddRow("forum", "Forum", "Forum", "Foro", "Forum", "Forum");
			AddRow("facebook", "Facebook", "Facebook", "Facebook", "Facebook", "Facebook");
			AddRow("reddit", "Reddit", "Reddit", "Reddit", "Reddit", "Reddit");
			AddRow("installationFolder", "Installation folder", "Dossier d'installation", "Carpeta de instalación", "Cartella di installazione", "Folder instalacji");
			AddRow("savedDataFolder", "Saved data folder", "Dossier des sauvegardes", "Carpeta de datos guardados", "Cartella dei salvataggi", "Folder zapisów");
			AddRow("pluginsFolder", "Plugins folder", "Dossier des plugins", "Carpeta de plugins", "Cartella dei plugin", "Folder pluginów");
			AddRow("language", "Language", "Langue", "Idioma", "Lingua", "Język");
			AddRow("options", "Options", "Options", "Opciones", "Opzioni", "Opcje");
		}

		/// <summary>
		/// Returns null and logs an error when the ID is not registered.
		/// </summary>
		public Row GetRow(string in_RowString)
		{
			Row result = null;

			// Contains and IndexOf each scan the list; with a duplicated ID, IndexOf returns the
			// first, so a later row with that ID is never found.
			if (!rowIDs.Contains(in_RowString))
			{
				Debug.LogError("\"" + in_RowString + "\" is not a member of the \"Generic\" IDs enumeration.");
			}
			else
			{
				result = Rows[rowIDs.IndexOf(in_RowString)];
			}
			return result;
		}

		private void AddRow(string ID, string en, string fr, string es, string it, string pl)
		{
			// Both lists must grow together: an append to one without the other would shift every
			// later lookup by one.
			rowIDs.Add(ID);
			Rows.Add(new Row(ID, en, fr, es, it, pl));
		}

		public static Generic Instance
		{
			get
			{
				return NestedDB.instance;
			}
		}

		private class NestedDB
		{
			/// <summary>
			/// The empty static constructor makes the runtime build instance when NestedDB is first
			/// touched, that is on the first read of Instance.
			/// </summary>
			static NestedDB()
			{
			}

			internal static readonly Generic instance = new Generic();
		}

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

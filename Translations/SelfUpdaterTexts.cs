/*
 * Holds the texts of the launcher's own update screen, read through
 * Localization.getKolossusUpdater, in an ID list and a row list kept at the same indexes. GetRow
 * maps an ID to its index, and the one instance is made lazily inside NestedDB.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Translations
{
	/// <summary>
	/// Singleton table of the launcher's self-updater texts, in the same shape as Settings.
	/// </summary>
	public sealed class SelfUpdaterTexts: DB
	{
		private SelfUpdaterTexts()
		{
			// Arguments after the ID go en, fr, es, it, pl; a new language means a new argument
			// here, in AddRow and in the Row it builds.
			AddRow("kolossusSelfUpdater", "Launcher update", "Mise à jour du launcher", "Actualización del launcher", "Aggiornamento del launcher", "Aktualizacja launchera");
			// {cur} is replaced by the launcher's current version.
			AddRow("kolossusUpdated", "The launcher is up to date ({cur}).", "Le launcher est à jour ({cur}).", "El launcher está actualizado ({cur}).", "Il launcher è aggiornato ({cur}).", "Launcher jest aktualny ({cur}).");
			AddRow("kolossusObsolete", "A new version of the launcher is available.", "Une nouvelle version du launcher est disponible.", "Hay una nueva versión del launcher disponible.", "È disponibile una nuova versione del launcher.", "Dostępna jest nowa wersja launchera.");
			AddRow("kolossusUnsupported", "This version of the launcher is no longer supported. Please update it.", "Cette version du launcher n'est plus prise en charge. Merci de la mettre à jour.", "Esta versión del launcher ya no es compatible. Por favor, actualízalo.", "Questa versione del launcher non è più supportata. Per favore, aggiornala.", "Ta wersja launchera nie jest już wspierana. Zaktualizuj ją.");
			AddRow("maintenanceMode", "The launcher is under maintenance. Please try again later.", "Le launcher est en maintenance. Merci de réessayer plus tard.", "El launcher está en mantenimiento. Vuelve a intentarlo más tarde.", "Il launcher è in manutenzione. Riprova più tardi.", "Launcher jest w trakcie konserwacji. Spróbuj ponownie później.");
		}

		/// <summary>
		/// Returns null and logs an error when the ID is not registered.
		/// </summary>
		public Row GetRow(string in_RowString)
		{
			Row result = null;

			// IDs match exactly and case counts, so "KolossusObsolete" is not found.
			if (!rowIDs.Contains(in_RowString))
			{
				Debug.LogError("\"" + in_RowString + "\" is not a member of the \"SelfUpdaterTexts\" IDs enumeration.");
			}
			else
			{
				// IndexOf finds the first match, so of two rows sharing an ID only the earlier one
				// is ever returned.
				result = Rows[rowIDs.IndexOf(in_RowString)];
			}
			return result;
		}

		private void AddRow(string ID, string en, string fr, string es, string it, string pl)
		{
			// rowIDs and Rows are appended in the same call, so index i names row i in both.
			rowIDs.Add(ID);
			Rows.Add(new Row(ID, en, fr, es, it, pl));
		}

		public static SelfUpdaterTexts Instance
		{
			get
			{
				return NestedDB.instance;
			}
		}

		private class NestedDB
		{
			/// <summary>
			/// An explicit static constructor, even empty, keeps the runtime from creating instance
			/// before NestedDB is first used.
			/// </summary>
			static NestedDB()
			{
			}

			internal static readonly SelfUpdaterTexts instance = new SelfUpdaterTexts();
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

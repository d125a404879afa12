/*
 * Holds one translatable string in five languages under an ID, trimmed on construction, and
 * returns a translation either by language code or by position 0 to 4, with the indexer and Length
 * exposing the positional form.
 */
using UnityEngine;

namespace Translations
{
	public class Row
	{
				public string _ID;
		public string _en;
		public string _fr;
		public string _es;
		public string _it;
		public string _pl;
		public Row(string _ID, string _en, string _fr, string _es, string _it, string _pl)
		{
			// Each argument is trimmed, so a null argument throws here; line breaks inside a text
			// survive because only the ends are cut.
			this._ID = _ID.Trim();this._en = _en.Trim();this._fr = _fr.Trim();this._es = _es.Trim();this._it = _it.Trim();this._pl = _pl.Trim();

		}

		public string GetID()
		{
			return this._ID;
		}

		public string GetStringData(string colID)
		{
			switch (colID)
			{
				case "en":
					return this._en;
				case "fr":
					return this._fr;
				case "es":
					return this._es;
				case "it":
					return this._it;
					case "pl":
					return this._pl;

			}

			// A null code also reaches here and, failing the empty-string test, gets UNKNOWN
			// LANGUAGE.
			if (colID == "")
			{
		      Debug.LogError("The language variable is empty.");
		      return "NO LANGUAGE";
		    }
		   else
		   {
		      Debug.LogError("The language variable doesn't match any accepted language");
		      return "UNKNOWN LANGUAGE";
		     }
		}

		public string GetStringDataByIndex(int index)
		{
			switch (index)
			{
				case 0:
					return this._en;
				case 1:
					return this._fr;
				case 2:
					return this._es;
				case 3:
					return this._it;
				case 4:
					return this._pl;
			}
			// With Length at 5 the message reads [0-4]; index 2, for example, would have returned
			// the es text.
			Debug.LogError("The language index is out of range. [0-" + (this.Length - 1).ToString() + "]");
			return "UNKNOWN LANGUAGE";
						}

		public override string ToString()
		{
			return ("{ID : " + _ID + "} {en : " + _en + "} {fr : " + _fr + "} {es : " + _es + "} {it : " + _it + "} {pl : " + _pl + "} ");
		}

		public string this[int i]
		{
			get
			{
				return GetStringDataByIndex(i);
			}
		}

		public int Length
		{
			get
			{
				return 5;
			}
		}
	}
}

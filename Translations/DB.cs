/*
 * Contract for translation tables: fetch a Row by ID, expose row IDs.
 */
using System.Collections.Generic;

namespace Translations {
    public interface DB
    {
      Row GetRow(string in_RowString);
      List<string> rowIDs
      {
        get;
        set;
      }            
    }
}

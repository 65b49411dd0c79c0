/*
 * Builds SQL fragments from one comma-separated column list: named-parameter placeholders for
 * INSERT VALUES, prefixed select columns, and column=@column pairs for UPDATE SET.
 */
using System.Text;

namespace Core.Persistence.PostgreSql;

public class SqlHelperBase
{

    static protected string CreateInsertValuesStatement(string columnNamesString)
    {
        var sb = new StringBuilder();
        var first = true;
        // Split does not trim, so "a, b" yields "@a,@ b"; the list must hold no spaces around
        // commas.
        foreach (var column in columnNamesString.Split(','))
        {
            if (first)
            {
                first = false;
            }
            else
            {
                sb.Append(",");
            }
            sb.Append($"@{column}");
        }
        return sb.ToString();
    }

    static protected string GenerateFullSelectColumns(string fullSelectColumns, string prefix = "")
    {
        var sb = new StringBuilder();
        var first = true;
        foreach (var column in fullSelectColumns.Split(','))
        {
            if (first)
            {
                first = false;
            }
            else
            {
                sb.Append(",");
            }
            // With prefix "t." the list "id,name" becomes "t.id,t.name"; the default empty prefix
            // returns the names unchanged.
            sb.Append(prefix + column);
        }
        return sb.ToString();
    }

    static protected string CreateUpdateValuesStatement(string columnNamesString)
    {
        var sb = new StringBuilder();
        var first = true;
        foreach (var column in columnNamesString.Split(','))
        {
            if (first)
            {
                first = false;
            }
            else
            {
                sb.Append(",");
            }
            // For "id,name" this yields "id=@id,name=@name", so command parameters must be named
            // exactly as the columns.
            sb.Append($"{column}=@{column}");
        }
        return sb.ToString();
    }
}

/*
 * Doubles single quotes for SQL string literals and looks up a product class's parent id.
 */
using System.Data;

/// <summary>
/// 字符处理与分类查询
/// </summary>
public static class re
{
    public static string replace(string text)
    {
        return text.Replace("'", "''");
    }

    public static string webinfo2(string lang, string classid, string type)
    {
        DataTable dt = access.GreatDs("select parentid from DB_Productclass where classid=" + classid + "").Tables[0];
        if (dt.Rows.Count > 0)
        {
            return dt.Rows[0][0].ToString();
        }
        // An unmatched class id yields "0".
        return "0";
    }
}

/*
 * Resolves the active language, preferring a caller's non-empty value over the app setting, and
 * reads named store settings from the shopid 1 row.
 */
using System.Configuration;
using System.Data;

/// <summary>
/// 网站信息：当前语言与商店设置（DB_Shopconfig）
/// </summary>
public static class info
{
    public static string languages(string lang)
    {
        if (lang != "")
        {
            return lang;
        }
        return ConfigurationManager.AppSettings["languages"];
    }

    public static string info1(string lang, string name)
    {
        DataTable dt = access.GreatDs("select * from DB_Shopconfig where shopid=1").Tables[0];
        if (dt.Rows.Count > 0)
        {
            return dt.Rows[0][name].ToString();
        }
        // No store row yields an empty string.
        return "";
    }
}

/*
 * Drives the site under test over HTTP as a browser would, with one cookie-keeping HttpClient and
 * Page holding the last HTML received. Get loads a page; Post rebuilds that page's form from its
 * enabled named fields, applies the caller's changes and posts it to the form's action; Value
 * reads a field back from Page. Get must therefore run before the first Post or Value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace wellaNex.Tests
{
    /// <summary>
    /// Opens the started site's pages and posts their forms back as a browser does.
    /// </summary>
    public class WebClient
    {
        private const string Site = "http://127.0.0.1:8080/FrmwellaNex_tsbPayee/";
        /// <summary>
        /// The cookie container sends cookies set by one response with every later request of this
        /// client.
        /// </summary>
        private readonly HttpClient _Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public string Page { get; private set; }

        public string Get(string pUrl)
        {
            return Page = _Client.GetStringAsync(Site + pUrl).Result;
        }

        /// <summary>
        /// The enabled fields' values, changed by pFields ("id=value", or a button's id to click it).
        /// </summary>
        public string Post(params string[] pFields)
        {
            var vForm = new Dictionary<string, string>();
            foreach (Match vInput in Regex.Matches(Page, "<input [^>]*>|<select [^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // Only the opening tag is searched for attributes, so option text inside a select
                // cannot match them.
                string vTag = vInput.Value.Substring(0, vInput.Value.IndexOf('>'));
                if (vTag.Contains("disabled") || Attribute(vTag, "type") == "submit" || Attribute(vTag, "name") == null)
                    continue;
                Match vOption = Regex.Match(vInput.Groups[1].Value, "<option selected=\"selected\" value=\"([^\"]*)\"|<option value=\"([^\"]*)\"");
                // A select's value comes from whichever regex alternative captured, the other
                // group being empty; an input without a value attribute posts "".
                vForm[Attribute(vTag, "name")] = vTag.StartsWith("<select") ? vOption.Groups[1].Value + vOption.Groups[2].Value : Attribute(vTag, "value") ?? "";
            }
            foreach (string vField in pFields)
            {
                string[] vPair = vField.Split(new[] { '=' }, 2);
                // Finds the full name attribute whose last segment is the given id, e.g. btnSearch
                // matches name="outer$btnSearch".
                string vName = Regex.Match(Page, "name=\"([^\"]*\\$)?" + vPair[0] + "\"").Value;
                // Substring strips the leading name=" (six characters) and the closing quote; a
                // bare id gets "x", so a button posts as clicked.
                vForm[vName.Substring(6, vName.Length - 7)] = vPair.Length > 1 ? vPair[1] : "x";
            }
            // Decoded because the action attribute holds &amp; for each &.
            string vAction = WebUtility.HtmlDecode(Attribute(Regex.Match(Page, "<form [^>]*>").Value, "action"));
            return Page = _Client.PostAsync(Site + vAction, new FormUrlEncodedContent(vForm)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The value of the field whose id ends with pID: a text box's text or a list's selected value.
        /// </summary>
        public string Value(string pID)
        {
            Match vField = Regex.Match(Page, "<(input|select) [^>]*id=\"(\\w+_)?" + pID + "\"[^>]*>(.*?</select>)?", RegexOptions.Singleline);
            Match vOption = Regex.Match(vField.Groups[3].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            return vField.Groups[1].Value == "select" ? vOption.Groups[1].Value : WebUtility.HtmlDecode(Attribute(vField.Value, "value") ?? "");
        }

        private static string Attribute(string pTag, string pName)
        {
            // The leading space keeps pName from matching the tail of a longer attribute name;
            // null means absent, unlike an empty value.
            Match vMatch = Regex.Match(pTag, " " + pName + "=\"([^\"]*)\"");
            return vMatch.Success ? vMatch.Groups[1].Value : null;
        }
    }
}

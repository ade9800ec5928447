/*
 * Describes one list table for views and ExportExcel. Val reads a row property by name as text,
 * giving DateTime values to the minute and a missing property an empty string; Url fills the Link
 * template from a row.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace GARVEDOR.Base
{
    /// <summary>목록 화면과 엑셀이 같이 쓰는 표: 제목, 열(속성명), 행, 상세화면 링크("/croom/payview?payno={payno}", 행마다 다른 주소는 "{viewurl}")</summary>
    public class Table
    {
        public string[] Heads, Cols;
        public IEnumerable Rows;
        public string Link, LinkCol;

        public Table(string[] heads, string[] cols, IEnumerable rows, string link = null, string linkcol = null)
        {
            // LinkCol falls back to the first column name.
            Heads = heads; Cols = cols; Rows = rows; Link = link; LinkCol = linkcol ?? cols[0];
        }

        public static string Val(object row, string col)
        {
            var p = row.GetType().GetProperty(col);
            var v = p == null ? null : p.GetValue(row);
            return v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm") : Convert.ToString(v);
        }

        public string Url(object row)
        {
            // Each {name} becomes that property's text, URL-escaped unless the placeholder starts
            // the template: "{viewurl}" inserts a row's whole address unchanged, while payno 7 in
            // "/croom/payview?payno={payno}" gives payno=7.
            return Regex.Replace(Link, @"\{(\w+)\}", m => m.Index == 0 ? Val(row, m.Groups[1].Value) : Uri.EscapeDataString(Val(row, m.Groups[1].Value)));
        }
    }
}

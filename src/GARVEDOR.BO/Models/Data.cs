/*
 * Generic row of numbered slots: SqlMapper.Get fills a slot only when a column carries its name,
 * ignoring case, so statements alias columns to strval, intval2, longval3 and so on. Slots without
 * a column keep null or 0.
 */
namespace GARVEDOR.Model
{
    public class Data : BaseModel
    {
        /// <summary>
        /// dtype is an int slot like the others; nothing in this class branches on it.
        /// </summary>
        public int dtype { get; set; }
        public string strval { get; set; }
        public string strval2 { get; set; }
        public string strval3 { get; set; }
        public string strval4 { get; set; }
        public string strval5 { get; set; }
        public string strval6 { get; set; }
        /// <summary>
        /// intval slots are int: a BIGINT value above 2147483647 makes Convert.ChangeType throw
        /// OverflowException, and a DECIMAL 2.5 becomes 2.
        /// </summary>
        public int intval { get; set; }
        public int intval2 { get; set; }
        public int intval3 { get; set; }
        public int intval4 { get; set; }
        public int intval5 { get; set; }
        public int intval6 { get; set; }
        public int intval7 { get; set; }
        public int intval8 { get; set; }
        public int intval9 { get; set; }
        public int intval10 { get; set; }
        public int intval11 { get; set; }
        public int intval12 { get; set; }
        public int intval13 { get; set; }
        public int intval14 { get; set; }
        public int intval15 { get; set; }
        public int intval16 { get; set; }
        public int intval17 { get; set; }
        public int intval18 { get; set; }
        public int intval19 { get; set; }
        public int intval20 { get; set; }
        public int intval21 { get; set; }
        public int intval22 { get; set; }
        public int intval23 { get; set; }
        public int intval24 { get; set; }
        public int intval25 { get; set; }
        public int intval26 { get; set; }
        public int intval27 { get; set; }
        public int intval28 { get; set; }
        public int intval29 { get; set; }
        public int intval30 { get; set; }
        /// <summary>
        /// intvaletc and intvaletc2 are ordinary int slots; no code here sums the numbered ones
        /// into them.
        /// </summary>
        public int intvaletc { get; set; }
        public int intvaletc2 { get; set; }
        /// <summary>
        /// longval slots hold values beyond the int range, such as 3000000000.
        /// </summary>
        public long longval { get; set; }
        public long longval2 { get; set; }
        public long longval3 { get; set; }
        public long longval4 { get; set; }
        public long longval5 { get; set; }
        public long longval6 { get; set; }
        public long longval7 { get; set; }
        public long longval8 { get; set; }
        public long longval9 { get; set; }
        public long longval10 { get; set; }
        public long longval11 { get; set; }
        public long longval12 { get; set; }
    }
}

/*
 * Declares pipe types as an enum, numbered implicitly from 0 in declaration order.
 */
using System.Windows.Forms;

namespace DorveLia
{
    /// <summary>
    /// 管道类型
    /// </summary>
    public enum PipeType
    {
        D200,
        D300,
        D400,
        D500,
        D600,
        D700,
        D800,
        D900,
        D1000,
        D1200,
        D1500,
        D1800,
        D2000,
        /// <summary>
        /// Numbering continues here, so B600xH600 is 13; inserting a member above shifts every
        /// later value.
        /// </summary>
        B600xH600,
        B800xH800,
        B1000xH1000,
        B1200xH1200,
        B1600xH1600,
        B1800xH1800,
        B2000xH2000,
        B2500xB2500,
        B3000xH3000,
    }
}

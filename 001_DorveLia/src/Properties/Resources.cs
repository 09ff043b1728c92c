using System.Drawing;

namespace DorveLia.Properties
{
    /// <summary>
    /// Images and strings of the forms. The images are blank placeholders drawn in code (the project ships no art files).
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Every property builds a new, fully transparent bitmap each time it is read. Nothing is
        /// cached, so each caller owns the bitmap it receives and should dispose it.
        /// </summary>
        private static Bitmap Blank(int w, int h)
        {
            return new Bitmap(w, h);
        }

        // strings
        public static string ErrorMsg => "Неверные данные: проверьте отмеченное поле.";
        /// <summary>
        /// These texts only state the allowed ranges; nothing in this class checks them.
        /// </summary>
        public static string ErrorWithSortByPercent => "Разница уклонов должна быть числом от 1 до 100.";
        public static string mdErrNumText => "Pipe size must be a whole number from 200 to 2000.";
        public static string mdDiffErrNumText => "Difference proportion must be a number not less than 1.";
        public static string mdErrInvalidInput => "Invalid input: check the marked fields.";
        public static string mdInvalidInputTitle => "Invalid input";

        // images
        public static Bitmap Apply => Blank(24, 24);
        public static Bitmap AnnounceG => Blank(16, 16);
        public static Bitmap AnnounceSG => Blank(16, 16);
        public static Bitmap Cancel => Blank(24, 24);
        /// <summary>
        /// Names that differ only in case (Cancel/cancel, Ok/ok, Help/help) are separate C#
        /// members. Merging or renaming one breaks callers that use the other spelling.
        /// </summary>
        public static Bitmap cancel => Blank(24, 24);
        public static Bitmap Cancel16 => Blank(16, 16);
        public static Bitmap Cancel24 => Blank(24, 24);
        public static Bitmap Cyclone => Blank(400, 240);
        public static Bitmap Help => Blank(16, 16);
        public static Bitmap help => Blank(16, 16);
        public static Bitmap Help1 => Blank(16, 16);
        public static Bitmap help1 => Blank(16, 16);
        public static Bitmap Help2 => Blank(16, 16);
        public static Bitmap Loading => Blank(32, 32);
        public static Bitmap Logo => Blank(96, 96);
        public static Bitmap metric => Blank(16, 16);
        public static Bitmap metric1 => Blank(16, 16);
        public static Bitmap NewVersion => Blank(16, 16);
        public static Bitmap Ok => Blank(24, 24);
        public static Bitmap ok => Blank(24, 24);
        public static Bitmap Ok16 => Blank(16, 16);
        public static Bitmap OK24 => Blank(24, 24);
        public static Bitmap remove => Blank(24, 24);
        public static Bitmap Reset => Blank(24, 24);
        public static Bitmap restore => Blank(24, 24);
        public static Bitmap Screen2 => Blank(16, 16);
        public static Bitmap ScreenWhite => Blank(16, 16);
        public static Bitmap Settings16 => Blank(16, 16);
        public static Bitmap Settings16Hover => Blank(16, 16);
        public static Bitmap ToBx24 => Blank(24, 24);
        public static Bitmap ValneRa_AlertPic => Blank(16, 16);
        public static Bitmap ValneRa_CloseAbount => Blank(24, 24);
        public static Bitmap ValneRa_Logo => Blank(96, 96);
        public static Bitmap vidTut => Blank(16, 16);
        public static Bitmap vidTut1 => Blank(16, 16);
        public static Bitmap Warning22 => Blank(22, 22);
        public static Bitmap Win_applications16 => Blank(16, 16);
        public static Bitmap Win_applications16Hover => Blank(16, 16);
    }
}

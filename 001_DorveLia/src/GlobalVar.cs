namespace DorveLia
{
    /// <summary>
    /// Global settings shared by both plug-ins: block names, attribute tags, layers and patterns
    /// </summary>
    public static class GlobalVar
    {
        // elevation difference between the pipe level and the invert level (LISP symbol of each command)
        public static double ElevDif = 0.3;

        // TextHorizontalMode / TextVerticalMode values by index
        public static int[] TxtHrzAlign = { 0, 1, 2, 3, 4, 5 };     // Left, Center, Right, Aligned, Mid, Fit
        public static int[] TxtVtcAlign = { 0, 1, 2, 3 };           // Base, Bottom, Middle, Top

        // pipe types: round "D300", rectangular "B600xH600"; 002's own Utls (CalcHyd, SpecPtypeColorId) names round pipes "②300"
        public const string RePatt_Round = @"^D\d+$";
        public const string RePatt_Rectangle = @"^B\d+xH\d+$";
        /// <summary>
        /// Each pattern is anchored at both ends, so a type string matches at most one entry.
        /// "D300" matches only the first, "B600xH600" only the second, and "D300A" none.
        /// </summary>
        public static string[] PipeTypePattern = { RePatt_Round, RePatt_Rectangle, @"^②\d+$" };

        // manhole attributes:
        // 0 number, 1 chainage, 2 grade, 3 invert level, 4-5 pipe type sides 1 and 2, 6-7 pipe level sides 1 and 2,
        // 8-9 pipe type sides 3 and 4, 10-11 pipe level sides 3 and 4, 12 chainage of the crossing pipe
        public static string[] MhTagLst =
        {
            "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL", "SUPPLY_PIPE_IDENTIFIER", "SUPPLY_BOTTOM_LEVEL",
            "SUPPLY_POINT_1", "SUPPLY_POINT_2", "SUPPLY_INVERTED_LEVEL_1", "SUPPLY_INVERTED_LEVEL_2",
            "SUPPLY_POINT_3", "SUPPLY_POINT_4", "SUPPLY_INVERTED_LEVEL_3", "SUPPLY_INVERTED_LEVEL_4",
            "CAOTRINH"
        };
        // band block tags: grade, and by side (1-4) the pipe level and the pipe type
        public static string[] BbHgTags = { "SUPPLY_PIPE_IDENTIFIER" };
        /// <summary>
        /// Both entries are prefixes ending in an underscore. Appending side 2 to the first gives
        /// "SUPPLY_INVERTED_LEVEL_2", the same name as MhTagLst[7].
        /// </summary>
        public static string[] BbHgTagLst = { "SUPPLY_INVERTED_LEVEL_", "SUPPLY_POINT_" };

        // sewer pipe block attributes, in the order fHydSFormSgl reads them (its OK writes 1-3, 6-11, 13-16 by these names):
        // 0 number, 1 type, 2 length, 3 slope, 4-5 upstream XBH and flow, 6 XBH, 7 XBHL, 8 GLMJ (average flow),
        // 9 YXP (peak factor), 10 YXJ, 11 CDPDT, 12 upstream CDPD, 13 design flow, 14 capacity, 15 velocity, 16 max fill
        public static string[] SewerTagLst =
        {
            "SEWERNO", "SEWERTYPE", "SEWERLENGTH", "SEWERSLOPE", "SEWERXBH0", "SEWERXBH0L", "SEWERXBH", "TBXXBHL",
            "SEWERGLMJ", "SEWERYXP", "SEWERYXJ", "SEWERCDPDT", "SEWERCDPD0", "SEWERDESIGNFLOW", "SEWERCAPACITY",
            "SEWERVELOCITY", "SEWERMAXFILL"
        };
        /// <summary>
        /// This is used as a layer-name wildcard in the HydStat selection filter. The asterisks on
        /// both sides let any layer whose name contains the text pass.
        /// </summary>
        public static string SewerLayerLst = "*排管*";

        // the first tag of each attribute list is also the layer its block goes on
        public static string[] CoteAttdefLst = { "CAOTRINH" };
        public static string[] InfoAttdefLst = { "DIST_1", "DIST_2" };
        public static string[] NameAttdefLst = { "BIAOHIEU_MANHO", "TEN_ML", "GHICHU" };

        // blocks
        public const string MhBlkName = "HC_A";
        /// <summary>
        /// CoteName and HcBlkName hold the same name but are separate fields, so editing one leaves
        /// the other unchanged.
        /// </summary>
        public const string CoteName = "HC_B";
        public static string HcBlkName = "HC_B";
        public static string DimCoteBlk = "TEN_HOGA_B";
        public static string NameBlk = "TEN_HOGA";
        public static string InfoBlk = "TT_ONG";

        // 002 AddInDorveLia
        public static string[] IppDsgLyrLst = { "Ippdk_Planning_Pipe" };
        public static string[] PtsLyr =
        {
            "HT-PIPEINFO", "HT-PIPEINFO2", "HT-PIPEINFO3", "HT-위치정보", "HT-AUTOCAD", "HT-REBAR-NUM", "HT-REBAR-DIA",
            "HT-REBAR-SPA", "HT-REBAR-TOP", "HT-REBAR-INF", "HT-REBAR-EXT", "HT-PARTS-NAME", "HT-MC-DIMEN",
            "HT-MEMBER-NUM", "HT-BORDER", "HT-EXCAVATION"
        };
        public static string AnnoLayer = "HT-MC-DIMEN";
        public static string CenterLayer = "Ippdk_Planning_Pipe";
        public static string VertCote = "COTE_VERT";
        public static string VertCoteInv = "COTE_VERT_INV";
        public static string LongPipe = "DorveLia_Pipe_Long3";
        public static string LongPipe1 = "DorveLia_Pipe_Long4";
        public static string AppTitle = "DorveLia";
        public static string AskUser4PickLwp = "\nSelect a pipe polyline: ";
        public static string AskUserReElect = "\nNot a polyline, select again.";
    }
}

namespace TALRONOR.F2000.Connectors.HART
{
    /// <summary>
    /// Field prefixes of the text protocol. Each field is a prefix, then a value, then Separator,
    /// and every message ends with "#END$".
    /// </summary>
    public class UKeszhDefs
    {
        public UKeszhDefs() { }
        public static string PREFIX_ASK = "#ASK$"; //'PĘTLA ZAPYTANIA
        public static string PREFIX_INFO = "#INF$"; //'INFORMACJA
        public static string PREFIX_ZAM = "#ZAM$"; //'ZAMÓWIENIE TOWARU
        public static string PREFIX_ODB = "#ODB$"; //'LOGIN
        public static string PREFIX_PASSWD = "#PAS$"; //'HASŁO
        public static string PREFIX_TOWKOD = "#TOW$"; //'KOD TOWARU
        public static string PREFIX_TEXT = "#TXT$"; //'POŁĄCZONE KODY TOWARÓW
        public static string PREFIX_CENA_NETTO = "#CEN$"; //'CENA NETTO
        public static string PREFIX_CENA_BRUTTO = "#CEB$"; //'CENA BRUTTO
        public static string PREFIX_STAN = "#STA$"; //'STAN TOWARU
        public static string PREFIX_WZAMOWIENIU = "#WLZ$"; //'TOWAR W ZAMÓWIENIU
        public static string PREFIX_WREZERWACJI = "#WLR$"; //'TOWAR W REZERWACJI
        public static string PREFIX_ILOZAM = "#ILZ$"; //'ILOŚĆ ZAMAWIANA W ZAMÓWIENIU
        public static string PREFIX_ZAMTYP = "#ZAT$"; //'TYP ZAMÓWIENIA/REZERWACJI
        public static string PREFIX_INFO2ODB = "#I2O$"; //'INFORMACJA DLA URZĄDZEŃ
        public static string PREFIX_INFOEROR = "#IER$"; //'INFORMACJA O BŁĘDACH
        public static string PREFIX_END = "#END$"; //'SŁOWO KOŃCZĄCE ŁAŃCUCH


        /// <summary>
        /// Fields are separated by a single CR. The response parser relies on this when it splits
        /// on "\r" after removing CRLF pairs.
        /// </summary>
        public static string Separator = "\r"; //'ZNAK ROZDZIELAJĄCY POLA
        /// <summary>
        /// Inside a stock field, branch tokens are split by control character 0x0E, so they cannot
        /// clash with the CR field separator.
        /// </summary>
        public static string BranchSeparator = new string((char)0x0E, 1); //'ZNAK ROZDZIELAJĄCY ODDZIAŁY
    }
}

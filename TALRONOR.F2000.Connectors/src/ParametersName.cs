/*
 * Holds fixed setting key names as static read-only strings for lookup by name.
 */
namespace TALRONOR.F2000.Connectors
{
    public static class ParametersName
    {
        public static readonly string QuantityAbove = "txt_jest";
        public static readonly string QuantityZero = "txt_brak";
        public static readonly string WebServicePassword = "WSPassword";
    }
}

/*
 * Turns a numeric code into the member name of the enum chosen by codeType, or "?" for any other
 * code type.
 */
namespace CalriNo.LECDefinitions
{
    public class GlobalCodes
    {
        public static string GetCodeStringDescription(int codeToGet, CodeType codeType)
        {
            switch (codeType)
            {
                case CodeType.ct_LECResponse:
                    // A number with no matching member prints as its digits, because enum ToString
                    // falls back to the value.
                    LECResponse lecResponse = (LECResponse)codeToGet;
                    return lecResponse.ToString();
                case CodeType.ct_ServerEvent:
                    ServerEvents serverEvents = (ServerEvents)codeToGet;
                    return serverEvents.ToString();
                default:
                    return "?";
            }
        }
    }
}

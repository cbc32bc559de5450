/*
 * Holds one address format string with five positional placeholders for string.Format.
 */
using ServiceStack;

namespace Core.App.Domain
{
    public static class MessageConstant
    {
        public const string Address = "{0} {1} #{2} {3} SINGAPORE {4}";
    }
}

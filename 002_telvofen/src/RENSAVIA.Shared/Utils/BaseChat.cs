/*
 * Empty abstract base; its protected constructor allows subclassing but not direct creation.
 */
using App.Droid.Modules.Common;

namespace RENSAVIA.Shared.Utils
{
    public abstract class BaseChat
    {
        protected BaseChat()
        {
        }
    }
}

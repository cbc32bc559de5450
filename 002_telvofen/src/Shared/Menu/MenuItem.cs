/*
 * Plain data for one menu section: its id, its display name, whether it needs a login, and two
 * icon resource ids.
 */
namespace Shared.Menu
{
    public class MenuItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsRequiredLogin { get; set; }

        public int IconHomePage { get; set; }

        public int IconMenuLeft { get; set; }
    }
}

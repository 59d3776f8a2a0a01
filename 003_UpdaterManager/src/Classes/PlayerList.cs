using System.Collections.Generic;

namespace Updater.Manager.Classes
{
    /// <summary>
    /// The root of an IP list file.
    /// </summary>
    public class PlayerList : List<Player>
    {
    }
}

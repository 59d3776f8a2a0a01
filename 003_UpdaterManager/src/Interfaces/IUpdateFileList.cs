/*
 * The known update packages, with a way to name the most recent one.
 */
using System.Collections.Generic;
using Updater.Manager.Classes;

namespace Updater.Manager.Interfaces
{
    public interface IUpdateFileList : IList<UpdateFile>
    {
        UpdateFile MostRecentUpdate();
    }
}

using System.Windows.Forms;

namespace Updater.Manager.Interfaces
{
    public interface IUpdateLogView
    {
        string LogXml { set; }

        DialogResult ShowDialog();
    }
}

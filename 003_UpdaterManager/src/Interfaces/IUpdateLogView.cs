/*
 * A disposable dialog that is given log XML and is then shown modally.
 */
using System;
using System.Windows.Forms;

namespace Updater.Manager.Interfaces
{
    public interface IUpdateLogView : IDisposable
    {
        string LogXml { set; }

        DialogResult ShowDialog();
    }
}

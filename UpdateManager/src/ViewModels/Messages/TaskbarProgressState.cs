/*
 * Pairs a WPF taskbar progress state with a progress value.
 */
using System.Windows.Shell;

namespace UpdateManager.ViewModels.Messages
{
    public class TaskbarProgressState
    {
        public TaskbarItemProgressState State { get; set; }
        public double Progress { get; set; }
    }
}

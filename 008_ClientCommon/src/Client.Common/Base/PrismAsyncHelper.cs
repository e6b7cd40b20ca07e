using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Client.Common.Base
{
    public class PrismAsyncHelper
    {
        /// <summary>
        /// 延迟 seconds 秒后在界面线程执行
        /// </summary>
        public static void DelayAction(Action action, double seconds = 0)
        {
            // With no Application, the calling thread's dispatcher is used, and that thread must
            // pump messages for the action to run.
            var dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            // The action is queued after the delay, and nothing awaits it.
            Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(T => dispatcher.BeginInvoke(action));
        }
    }
}

/*
 * Wraps a view model's service call: optional request and result logging, a callback on success,
 * and on failure logging, an optional handler, and an optional user message. Every overload ends
 * in the generic ExecuteRequestHandleAsync<T>. A plain Task is first turned into a Task<object> by
 * Wrap. The message text comes from GetErrorMessage, which looks up a LangUnit property by the
 * exception's type name on LanguageManager.Lang. Failures are not rethrown unless the handler does
 * it, and the result is then default(T).
 */
using Client.Basic;
using Client.Common.Base;
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Client.Common.ViewModel
{
    /// <summary>
    /// 视图模型发起的请求：记录日志，失败时提示与异常同名的语言项（StringError_异常名）
    /// </summary>
    public static partial class AsyncExtessions
    {
        public static async Task ExecuteRequestAsync(this ViewModelBase viewModel, Task request, string name, Action callBack = null, bool isShowMessage = true, bool isLog = false)
        {
            await viewModel.ExecuteRequestHandleAsync(request, name, null, isShowMessage, isLog, callBack);
        }

        public static Task<T> ExecuteRequestAsync<T>(this ViewModelBase viewModel, Task<T> request, string name, Action callBack = null, bool isShowMessage = true, bool isLog = false)
        {
            return viewModel.ExecuteRequestHandleAsync(request, name, null, isShowMessage, isLog, callBack);
        }

        public static async Task ExecuteRequestHandleAsync(this ViewModelBase viewModel, Task request, string name, Action<Exception> handle, bool isShowMessage = true, bool isLog = false, Action callBack = null)
        {
            // Wrap makes the non-generic task fit the generic path; its null result is discarded
            // here.
            await viewModel.ExecuteRequestHandleAsync(Wrap(request), name, handle, isShowMessage, isLog, callBack);
        }

        /// <summary>
        /// 失败时先交给 handle（可用 ThrowOriginal 抛给上层），再按 isShowMessage 提示
        /// </summary>
        public static async Task<T> ExecuteRequestHandleAsync<T>(this ViewModelBase viewModel, Task<T> request, string name, Action<Exception> handle, bool isShowMessage = true, bool isLog = false, Action callBack = null)
        {
            if (isLog)
            {
                viewModel.LogRequest(name);
            }
            try
            {
                var result = await request;
                callBack?.Invoke();
                if (isLog)
                {
                    viewModel.LogResult(name);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions are logged whether or not isLog is set; callBack and LogResult run
                // only on success.
                viewModel.LogException(name + "," + ex.Message, ex);
                // If handle rethrows, for example with ThrowOriginal, the rest of this block is
                // skipped: no message is shown, no default is returned, and the exception reaches
                // the caller's await.
                handle?.Invoke(ex);
                if (isShowMessage)
                {
                    MessageBase.Info(GetErrorMessage(ex));
                }
                return default(T);
            }
        }

        /// <summary>
        /// 保留原堆栈重新抛出
        /// </summary>
        public static void ThrowOriginal(Exception ex)
        {
            ExceptionDispatchInfo.Capture(ex).Throw();
        }

        public static string GetErrorMessage(Exception ex)
        {
            // For a generic exception type the name of its first type argument is used, so an
            // exception of type X<Y> looks up StringError_Y and a plain Z looks up StringError_Z.
            var typeName = (ex.GetType().IsGenericType ? ex.GetType().GetGenericArguments()[0] : ex.GetType()).Name;
            var property = typeof(LangUnit).GetProperty("StringError_" + typeName) ?? typeof(LangUnit).GetProperty("StringError_UnHandleError");
            // If the found language property holds null, the exception's own Message is shown
            // instead.
            return property.GetValue(LanguageManager.Lang) as string ?? ex.Message;
        }

        /// <summary>
        /// Awaits the task so its exception flows out unchanged, then yields null as an object
        /// result.
        /// </summary>
        private static async Task<object> Wrap(Task request)
        {
            await request;
            return null;
        }
    }
}

/*
 * Runs a firmware update through an interop update controller on a thread-pool task, then decides
 * the outcome from the controller's progress callbacks. The base64 image of the component named by
 * context.ComponentNameReference is decoded and handed to a new controller, which is created with
 * a notifier closure. The notifier forwards UPDATING percentages to context.Progress and flags any
 * state other than CONNECTING or UPDATING as an error. At 100 percent it also cancels the shared
 * token source, which ends the wait early.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UpdateManager.Services.Logger;
using CommonServiceLocator;
using B2040_Interop;

namespace UpdateManager.Services.Devices.SharedComponents
{
    public abstract class RapidcountBComponentBase : DeviceComponentBase
    {
        private InteropRapidcountBUpdateController.UpdateProgressDelegate _stateNotifier;
        /// <summary>
        /// Holds the last percentage the notifier forwarded. It is reset to 0 at the start of each
        /// update, so repeated values are filtered only within one run.
        /// </summary>
        private int _lastPercentageProgress = 0;
        private object _lock = new object();
        /// <summary>
        /// These three fields are static, so every instance shares the controller, last state and
        /// cancellation source of the update that runs; each update creates its own controller.
        /// </summary>
        private static InteropRapidcountBUpdateController _component;
        private static UpdateState _currentState;
        private static CancellationTokenSource _cancel;

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            return Task.Run(() =>
            {
                int delay = 180000;
                _lastPercentageProgress = 0;

                var logger = ServiceLocator.Current.GetInstance<ILogger>();

                bool errorOccured = false;

                // Assigning to _currentState here matters because the final success check reads
                // it. A run in which no UPDATING callback arrives still has IsConnecting set, so
                // it fails.
                context.Progress.Report(_currentState = new UpdateState { IsConnecting = true });

                var firmwareComponent = context.Firmware.Components.First(x => x.Name == context.ComponentNameReference);
                var base64String = firmwareComponent?.Data?.Text?.FirstOrDefault();
                var firmwareContent = Convert.FromBase64String(base64String ?? string.Empty);

                _stateNotifier = progress =>
                {
                    try
                    {
                        lock (this._lock)
                        {
                            var state = progress.GetState();
                            var percentage = progress.GetProgress();

                            if (state == "CONNECTING" || state == "UPDATING")
                            {
                                if (state == "UPDATING")
                                {
                                    // Drops repeated percentages: if the controller reports
                                    // UPDATING 42 twice, only the first is logged and reported.
                                    if (percentage == this._lastPercentageProgress)
                                    {
                                        return;
                                    }

                                    logger.WriteLine(LogLevel.Debug, String.Format("State: {0}, Progress: {1}", progress.GetState(), progress.GetProgress()));
                                    context.Progress.Report(_currentState = new UpdateState { IsConnecting = false, Progress = progress.GetProgress() });
                                    if (progress.GetProgress() == 100)
                                    {
                                        // Reaching 100 percent cancels the token, which cuts the
                                        // three-minute wait short.
                                        _cancel.Cancel();
                                    }

                                    this._lastPercentageProgress = percentage;
                                }
                            }
                            else
                            {
                                // Any state other than the two above marks the run failed, even if
                                // 100 percent was reported earlier.
                                errorOccured = true;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // An exception inside the callback is logged and swallowed, so it does not
                        // set errorOccured.
                        logger.WriteLine(LogLevel.Error, String.Format("Error occured while updating {0}.", context.ComponentNameReference), exception);
                        logger.WriteLine(LogLevel.Info, "B20, B40 Error Update try 1");
                    }
                };
                try
                {
                    // A controller reports to the notifier it was created with, so each update
                    // gets its own.
                    _component?.Dispose();
                    _component = new InteropRapidcountBUpdateController(_stateNotifier);
                    _cancel = new CancellationTokenSource();
                    _component.SetFirmwareContent(firmwareContent, firmwareContent.Length);
                    _component.ProcessUpdate();
                }
                catch (Exception exception)
                {
                    logger.WriteLine(LogLevel.Error, String.Format("Error occured while updating {0}.", context.ComponentNameReference), exception);
                    logger.WriteLine(LogLevel.Info, "B20, B40 Error Update try 2");
                    // If creating or running the controller throws, the shown progress is reset to
                    // 0 and Failed is returned at once, skipping the wait.
                    context.Progress.Report(_currentState = new UpdateState { IsConnecting = false, Progress = 0 });
                    var result2 = new UpdateResult();
                    result2.Result = UpdateResult = UpdateResultStatus.Failed;
                    return result2;
                }

                try
                {
                    // Waits until 180000 ms (three minutes) pass or until the notifier cancels at
                    // 100 percent. The empty catch turns that cancellation into a normal end of
                    // the wait.
                    Task.Delay(delay, _cancel.Token).Wait(_cancel.Token);
                }
                catch (OperationCanceledException)
                {

                }

                // Example: if the last forwarded report was UPDATING 97 when the three minutes run
                // out, Progress is 97 and the result is Failed.
                if (!errorOccured && !_currentState.IsConnecting && _currentState.Progress == 100)
                {
                    logger.WriteLine(LogLevel.Info, "B20, B40 Error Update try 3 Success");
                    context.Progress.Report(_currentState = new UpdateState { IsConnecting = false, Progress = 100 });
                    var result = new UpdateResult();
                    result.Result = UpdateResult = UpdateResultStatus.Succeed;
                    return result;
                }
                else
                {
                    context.Progress.Report(_currentState = new UpdateState { IsConnecting = false });
                    logger.WriteLine(LogLevel.Info, "B20, B40 Error Update try 3 Failed");
                    return new UpdateResult { Result = UpdateResultStatus.Failed };
                }
            });

        }
    }
}

/*
 * Writes denomination tables to an RS scale through the rt.Devices.RsScale client. UpdateAsync
 * requires a service-located list of exactly three firmware entries. For each non-null entry it
 * opens a new connection and names currency slot round + 1. It then writes each denomination of
 * the matching component as a weight, a value and, while the scale accepts it, a text, and
 * finishes with an all-zero closing entry. An exception inside an entry closes the connection and
 * returns Failed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Services.Logger;
using CommonServiceLocator;
using UpdateManager.Services.Devices.SharedComponents;
using rt.Devices.RsScale;
using static rt.Devices.RsScale.Types;
using UpdateManager.Data.Adapter;
using System.Text;

namespace UpdateManager.Services.Devices.RsScaleR1
{
    public class RsScaleR1Mainboard : RsScaleR1Components
	{
		public RsScaleR1Mainboard() :
			base()
		{
            this.Priority = 0;
            this.Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.RsScaleR1Mainboard_3,
                Description = "RsScaleR1MainboardDescription3"
            };
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
		{
            // This name selects, in each firmware entry, the component whose denominations are
            // written.
            context.ComponentNameReference = "RsScaleR1Mainboard";

            ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();
            var firmwareList = ServiceLocator.Current.GetInstance<System.Collections.Generic.IList<Firmware>>();
            // A null list, or any count other than three, fails before any connection is opened.
            if (firmwareList == null || firmwareList.Count() != 3)
            {
                context.Progress.Report(new UpdateState { IsConnecting = false });
                logger.WriteLine(LogLevel.Error, string.Format("Update {0} failed.", context.ComponentNameReference));
                return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };
            }

            // Holds the current connection; it is still null afterwards if every entry is null.
            RsScale device = null;
            // Used for most device calls; the weight and text writes pass 30000 instead.
            var timeout = 3000;

            context.Progress.Report(new UpdateState { IsConnecting = false, Progress = 0 });

            // Counts denominations written over all entries, so progress does not restart for each
            // entry.
            var weightRoundInstalled = 0;
            for (int round = 0; round < firmwareList.Count; round++)
            {
                if (firmwareList[round] != null)
                {
                    // First throws if no component has this name. Because this line is outside the
                    // try, that exception leaves the method instead of returning Failed.
                    var firmwareComponent = firmwareList[round].Components.First(x => x.Name == context.ComponentNameReference);

                    try
                    {
                        // The connection of an earlier entry is closed before the next opens.
                        if (device != null) await device.CloseAsync(timeout);
                        device = new RsScale();
                        var failCounter = 0;
                        // Up to three attempts are made. A throw waits 1000 ms and is rethrown on
                        // the third attempt. An attempt that returns unconnected retries at once,
                        // and after three such returns the writes below still run.
                        while (failCounter < 3)
                        {
                            try
                            {
                                await device.OpenAsync(timeout);
                                if (device.IsConnected)
                                    break;
                            }
                            catch (Exception)
                            {
                                if (failCounter == 2)
                                    throw;
                                await Task.Delay(1000);
                            }

                            failCounter++;
                        }
                        
                        double amountWeights = 0;
                        foreach (var firmwareItem in firmwareList)
                        {
                            if (firmwareItem != null)
                            {
                                // A missing component in any entry throws here, inside the try,
                                // and yields Failed.
                                amountWeights += firmwareItem.Components.First(x => x.Name == context.ComponentNameReference).Data.Currency.Length;
                            }
                        }

                        // With 10 and 8 denominations the step is 5.0, so reports run 0, 5, ...,
                        // 85 and then 100 at the end. With no denominations at all the quotient is
                        // infinite, but no report uses it.
                        var percentageBase = 90.0 / amountWeights;

                        // Reset for each entry, so a scale that rejected text is asked again for
                        // the next entry.
                        var canSetText = true;

                        // List positions 0 to 2 map to slots 1 to 3. An entry without currencies
                        // makes First throw into the catch.
                        await device.SetCurrencyNameAsync(round + 1, firmwareList[round].SupportedCurrencies.First());

                        var currencyIndex = round + 1;
                        var weightRound = 0;
                        foreach (var weight in firmwareComponent.Data.Currency)
                        {
                            // Progress is reported before each write and truncated by the cast.
                            // With 7 denominations in all the step is 12.857, so after one
                            // denomination it reports 12.
                            context.Progress.Report(new UpdateState { IsConnecting = false, Progress = (int)(percentageBase * weightRoundInstalled) });

                            // Only "coin", in any letter case, maps to coin; any other type is
                            // written as bill.
                            var cashType = weight.Type.ToLower() == "coin" ? CashType.Cashtype_coin : CashType.Cashtype_bill;
                            
                            await device.SetDenominationWeightAsync(currencyIndex, weightRound, (double)weight.Value, cashType, 30000);
                            await device.SetDenominationValueAsync(currencyIndex, weightRound, (double)weight.Denomination, timeout);

                            logger.WriteLine(LogLevel.Debug, "Position: " + weightRound + "; weight: " + (double)weight.Value + ";");
                            
                            if (canSetText)
                            {
                                StringBuilder denominationText = new StringBuilder();
                                denominationText.Append(string.IsNullOrEmpty(weight.Text) ? string.Empty : weight.Text);

                                try
                                {
                                    await device.SetDenomionationTextAsync(currencyIndex, weightRound, denominationText.ToString(), 30000);
                                    // Text longer than 8 is only flagged in the log; it has
                                    // already been sent in full.
                                    if (denominationText.ToString().Count() == 0)
                                    {
                                        logger.WriteLine(LogLevel.Debug, "Denomination: " + weight.Denomination);
                                    }
                                    else if (denominationText.ToString().Count() > 8)
                                    {
                                        logger.WriteLine(LogLevel.Debug, "Denomination: " + weight.Denomination + ", new name: " + denominationText.ToString() + " (length: " + denominationText.ToString().Count() + ") too long!");
                                    }
                                    else
                                    {
                                        logger.WriteLine(LogLevel.Debug, "Denomination: " + weight.Denomination + ", new name: " + denominationText.ToString() + " (length: " + denominationText.ToString().Count() + ")");
                                    }
                                }
                                catch (Exception)
                                {
                                    logger.WriteLine(LogLevel.Info, "RS scale unsupported to set denomination text");
                                    // Stops text calls for the rest of this entry without failing
                                    // the update.
                                    canSetText = false;
                                }                               
                            }

                            weightRound++;
                            weightRoundInstalled++;
                        }

                        // The zero entry takes the position after the last denomination: 12
                        // denominations fill positions 0 to 11 and it goes to 12.
                        await device.SetDenominationWeightAsync(currencyIndex, weightRound, 0.0, CashType.Cashtype_bill, timeout);
                        await device.SetDenominationValueAsync(currencyIndex, weightRound, 0.0, timeout);
                        if (canSetText)
                        {
                            try
                            {
                                // A failure here is only logged and does not fail the update.
                                await device.SetDenomionationTextAsync(currencyIndex, weightRound, string.Empty, timeout);
                            }
                            catch (Exception)
                            {
                                logger.WriteLine(LogLevel.Debug, "SetDenominationText unsupported");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // This catch also handles the third failed open, and the remaining entries
                        // are skipped.
                        if (device != null) await device.CloseAsync(timeout);

                        context.Progress.Report(new UpdateState { IsConnecting = false });
                        logger.WriteLine(LogLevel.Error, string.Format("Update {0} failed.", context.ComponentNameReference), e);
                        return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };
                    }
                }
            }

            // When every entry is null, no connection exists, 100 is never reported, and the
            // result is still Success.
            if (device != null)
            {
                context.Progress.Report(new UpdateState { IsConnecting = false, Progress = 100 });
                await device.CloseAsync(timeout);
            }

            return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Success };
        }
    }
}

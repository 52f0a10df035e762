// Stand-in for rt.Devices.RsScale, the RS scale's device driver (the scale is a device that is not
// to be had here). It keeps what is written to the scale in memory and answers reads from that;
// like the one scale on a port, that memory is shared by every RsScale object.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace rt.Devices.RsScale
{
    public static class Types
    {
        public enum CashType
        {
            Cashtype_coin,
            Cashtype_bill
        }
    }

    public class RsScale
    {
        private static readonly object Memory = new object();
        // Like a scale out of the box, the stand-in starts with three named currency profiles.
        private static readonly Dictionary<int, string> CurrencyNames = new Dictionary<int, string> { { 1, "EUR" }, { 2, "USD" }, { 3, "GBP" } };
        private static readonly Dictionary<(int, int), (double, Types.CashType)> Weights = new Dictionary<(int, int), (double, Types.CashType)>();
        private static readonly Dictionary<(int, int), double> Values = new Dictionary<(int, int), double>();
        private static readonly Dictionary<(int, int), string> Texts = new Dictionary<(int, int), string>();

        public bool IsConnected { get; private set; }

        public Task OpenAsync(int timeout)
        {
            IsConnected = true;
            return Task.CompletedTask;
        }

        public Task CloseAsync(int timeout = 0)
        {
            IsConnected = false;
            return Task.CompletedTask;
        }

        public Task<string> GetCurrencyNameAsync(int currency)
        {
            lock (Memory)
            {
                return Task.FromResult(CurrencyNames.TryGetValue(currency, out var name) ? name : string.Empty);
            }
        }

        public Task SetCurrencyNameAsync(int currency, string name)
        {
            lock (Memory)
            {
                CurrencyNames[currency] = name;
            }
            return Task.CompletedTask;
        }

        public Task SetDenominationWeightAsync(int currency, int position, double weight, Types.CashType cashType, int timeout)
        {
            lock (Memory)
            {
                Weights[(currency, position)] = (weight, cashType);
            }
            return Task.CompletedTask;
        }

        public Task SetDenominationValueAsync(int currency, int position, double value, int timeout)
        {
            lock (Memory)
            {
                Values[(currency, position)] = value;
            }
            return Task.CompletedTask;
        }

        public Task SetDenomionationTextAsync(int currency, int position, string text, int timeout)
        {
            lock (Memory)
            {
                Texts[(currency, position)] = text;
            }
            return Task.CompletedTask;
        }
    }
}

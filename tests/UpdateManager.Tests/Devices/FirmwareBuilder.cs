/*
 * Builds test firmware: With wraps an image as a version 1.0 package of one component whose Data
 * text holds the image as Base64, and Image makes random bytes of a given length.
 */
using System;
using UpdateManager.Data;

namespace UpdateManager.Tests.Devices
{
    internal static class FirmwareBuilder
    {
        /// <summary>A firmware package with one component holding the image as Base64, as packages carry it.</summary>
        public static Firmware With(string device, string component, byte[] image, string reference = null)
        {
            return new Firmware
            {
                Device = device,
                Version = 1.0m,
                Components = new[]
                {
                    new FirmwareComponent
                    {
                        Name = component,
                        Reference = reference,
                        Data = new FirmwareComponentData { Text = new[] { Convert.ToBase64String(image) } }
                    }
                }
            };
        }

        public static byte[] Image(int length)
        {
            var image = new byte[length];
            // The length seeds Random, so equal lengths give the same bytes on every run.
            new Random(length).NextBytes(image);
            return image;
        }
    }
}

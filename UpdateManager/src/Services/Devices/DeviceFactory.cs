/*
 * Builds device objects by reflection. GetAll finds every type in the loaded UpdateManager
 * assembly assignable to IDevice<IDeviceComponent> and passes each to CreateDevice, which works
 * out the device's component type and invokes the private generic CreateDeviceWithSubComponents.
 * That method instantiates each loaded subclass of the component type, sorts them by priority and
 * hands the list to the device's constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Repositories;

namespace UpdateManager.Services.Devices
{
    public static class DeviceFactory
    {
        private static DeviceBase<TDeviceComponentBase> CreateDeviceWithSubComponents<TDeviceBase, TDeviceComponentBase>() 
            where TDeviceBase : DeviceBase<TDeviceComponentBase> 
            where TDeviceComponentBase : DeviceComponentBase
        {
            // Reads the board element type from the generic argument of the IEnumerable<T> type of
            // the device's Boards property.
            Type boardBaseType = typeof(TDeviceBase).GetProperty(nameof(DeviceBase<TDeviceComponentBase>.Boards)).PropertyType.GetGenericArguments()[0];

            // Scans every assembly in the app domain and keeps only strict subclasses, so the base
            // type itself is never instantiated; an abstract subclass fails in CreateInstance and
            // is logged like any other failure.
            var boardTypes = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypes(), (assembly, type) => new { assembly, type })
                 .Where(e => e.type.IsSubclassOf(boardBaseType))
                 .Select(e => e.type);

            List<TDeviceComponentBase> deviceComponents = new List<TDeviceComponentBase>();
            foreach (Type boardType in boardTypes)
            {
                try
                {
                    // Type.GetType with a bare full name looks only in the calling assembly and
                    // mscorlib, so a board type defined elsewhere resolves to null and is skipped
                    // without logging.
                    Type type = Type.GetType(boardType.FullName);
                    if (type != null)
                        deviceComponents.Add((TDeviceComponentBase) Activator.CreateInstance(type));
                }
                catch (Exception ex)
                {
                    // A board that fails to construct is logged and left out; the device is still
                    // built from the rest.
                    ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();
                    logger.WriteLine(LogLevel.Error, $"Cannot create device '{typeof(TDeviceBase).Name}' board '{boardType.Name}'.", ex);
                }
            }

            // Uses DeviceComponentBase.CompareTo, so boards with Priority 2, 0, 1 end up in the
            // order 0, 1, 2.
            deviceComponents.Sort();
            // The device type needs a public constructor taking the component list, which it
            // passes on to DeviceBase.
            var rS232Device = (TDeviceBase) Activator.CreateInstance(typeof(TDeviceBase), deviceComponents);

            return rS232Device;
        }

        public static IDevice<IDeviceComponent> CreateDevice(Type deviceType)
        {
            // Takes the first generic argument of the first interface returned, so that interface
            // must be the generic device interface.
            Type tDeviceComponentBase = deviceType.GetInterfaces()[0].GetGenericArguments()[0];
            IDevice<IDeviceComponent> device = 
                (IDevice<IDeviceComponent>) typeof(DeviceFactory)
                    .GetMethod(nameof(DeviceFactory.CreateDeviceWithSubComponents), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(deviceType, tDeviceComponentBase).Invoke(null, null);

            if (SimpleIoc.Default.IsRegistered<ISettingsRepository>())
            {
                ISettingsRepository settingsRepository = ServiceLocator.Current.GetInstance<ISettingsRepository>();
                // .Result blocks until the Language setting is read, and a name CultureInfo does
                // not recognise makes this throw.
                var culture = new System.Globalization.CultureInfo(settingsRepository.Get<string>("Language").Result);
                string tag = culture.IetfLanguageTag;
            }

            return device;
        }

        public static IEnumerable<IDevice<IDeviceComponent>> GetAll()
        {
            // The comma keeps names that merely begin with UpdateManager out:
            // "UpdateManager.Update, Version=..." does not contain "UpdateManager,".
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.FullName.Contains("UpdateManager,"));

            IEnumerable<Type> types = from type in assembly?.GetTypes() where typeof(IDevice<IDeviceComponent>).IsAssignableFrom(type) select type;
            // Deferred query: each enumeration of the result calls CreateDevice again and builds
            // fresh device instances.
            IEnumerable<IDevice<IDeviceComponent>> device = from type in types select CreateDevice(type);

            return device;
        }
    }
    
}

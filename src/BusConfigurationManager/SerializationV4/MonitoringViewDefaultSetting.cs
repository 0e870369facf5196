namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4
{
    using torneTec.BusNavigator.BusConfigurationDocument;
    using torneTec.BusNavigator.BusConfigurationManager;
    using torneTec.BusNavigator.BusNavigatorCommonTypes.Helper;
    using torneTec.BusNavigator.Internal.MonitoringViewSettings;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wscf", "0.7.6319.1")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlType(AnonymousType = true, TypeName = "MonitoringViewDefaultSetting")]
    [XmlRoot(Namespace = "", IsNullable = false, ElementName = "MonitoringViewDefaultSetting")]
    public class MonitoringViewDefaultSetting
    {
        private List<MonitoringViewSettings> monitoringViewSettings;

        public MonitoringViewDefaultSetting()
        {
            this.MonitoringViewSettings = new List<MonitoringViewSettings>();
        }

        public MonitoringViewDefaultSetting(List<MonitoringViewSettings> monitoringViewSettings)
        {
            this.monitoringViewSettings = monitoringViewSettings;
        }

        [XmlElement("MonitoringViewSettings")]
        public List<MonitoringViewSettings> MonitoringViewSettings
        {
            get
            {
                return this.monitoringViewSettings;
            }
            set
            {
                if ((this.monitoringViewSettings != value))
                {
                    this.monitoringViewSettings = value;
                }
            }
        }
        public MonitoringViewDefaultSetting(IMonitorDefaultSettings iMonitorDefaultSettings)
        {
            this.MonitoringViewSettings = new List<MonitoringViewSettings>();
            foreach (IMonitorDefaultSetting setting in iMonitorDefaultSettings.MonitoringViewSettings)
            {
                this.MonitoringViewSettings.Add(new MonitoringViewSettings(setting));
            }
        }

        public void InitByXml(string ucdPropertyValue)
        {
            if (SerializationHelper.CreateTypeByXmlString(ucdPropertyValue, out MonitoringViewDefaultSetting serviceMonitoringViewDefaultSettings))
            {
                foreach (var ms in serviceMonitoringViewDefaultSettings.MonitoringViewSettings)
                {
                    this.MonitoringViewSettings.Add(ms);
                }
                CreateCopyOfFactoryDefaults(serviceMonitoringViewDefaultSettings);
            }
        }

        private static void CreateCopyOfFactoryDefaults(MonitoringViewDefaultSetting serviceMonitoringViewDefaultSettings)
        {
            foreach (var serviceSettings in serviceMonitoringViewDefaultSettings.MonitoringViewSettings)
            {
                var columnSetsToAdd = new List<ColumnSet>();

                var factoryDefaultSets = serviceSettings.ColumnSet.Where((a) => a.Semantic == ColumnSetSemanticType.FactoryDefault);
                foreach (var factoryDefaultSet in factoryDefaultSets)
                {
                    var exist = serviceSettings.ColumnSet.Any((a) => a.Semantic == ColumnSetSemanticType.Factory && a.Guid == factoryDefaultSet.Guid);
                    if (!exist)
                    {
                        var clone = (ColumnSet)factoryDefaultSet.Clone();
                        clone.Semantic = ColumnSetSemanticType.Factory;
                        columnSetsToAdd.Add(clone);
                    }
                }

                serviceSettings.ColumnSet.AddRange(columnSetsToAdd);
            }
        }

        public IMonitorDefaultSettings GetBnInstance()
        {
            var monitorDefaultSettings = new MonitorDefaultSettings()
            {
                MonitoringViewSettings = new ObservableList<IMonitorDefaultSetting>()
            };
            foreach (var ms in this.MonitoringViewSettings)
            {
                monitorDefaultSettings.MonitoringViewSettings.Add(ms.GetBnMonitorDefaultSettingInstance(monitorDefaultSettings));
            }
            return monitorDefaultSettings;
        }
    }
}

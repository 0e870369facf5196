#pragma warning disable 1591

namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4 {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using torneTec.BusNavigator.BusNavigatorCommonTypes.Data;
    using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="MonitoringViewSettings")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false, ElementName="MonitoringViewSettings")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class MonitoringViewSettings {

        private System.Collections.Generic.List<ColumnSet> columnSetField;

        private SomeIpSdPorts someIpSdPortsField;

        private string guidOfActiveColumnSetField;

        private ProtocolType protocolTypeField;

        private int versionField;

        private KernelViewModeType kernelViewModeField;

        private KernelSubViewModeType kernelSubViewModeField;

        private ScrollModeType scrollModeField;

        private VisualType idDisplayFormatField;

        private VisualType dataDisplayFormatField;

        private ResolutionType nameResolutionTypeField;

        private bool busStatisticsVisibleField;

        private int busStatisticsWindowSizeField;

        private bool decodingWindowVisibleField;

        private int decodingWindowSizeField;

        private int decodingWindowByteViewSizeField;

        private bool useWireSharkDissectorsField;

        /// <remarks/>
        public MonitoringViewSettings() {
            this.GuidOfActiveColumnSet = null;
            this.ProtocolType = torneTec.BusNavigator.BusConfigurationManager.SerializationV4.ProtocolType.CAN;
            this.Version = 1;
            this.KernelViewMode = KernelViewModeType.StaticView;
            this.KernelSubViewMode = KernelSubViewModeType.FrameSignals;
            this.ScrollMode = ScrollModeType.Tail;
            this.IdDisplayFormat = VisualType.Hexadecimal;
            this.DataDisplayFormat = VisualType.Hexadecimal;
            this.NameResolutionType = ResolutionType.None;
            this.BusStatisticsVisible = false;
            this.BusStatisticsWindowSize = 500;
            this.DecodingWindowVisible = true;
            this.DecodingWindowSize = 330;
            this.DecodingWindowByteViewSize = 100;
            this.SomeIpSdPorts = new SomeIpSdPorts();
            this.UseWireSharkDissectors = false;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ColumnSet")]
        public System.Collections.Generic.List<ColumnSet> ColumnSet {
            get {
                return this.columnSetField;
            }
            set {
                if ((this.columnSetField != value)) {
                    this.columnSetField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SomeIpSdPorts")]
        public SomeIpSdPorts SomeIpSdPorts {
            get {
                return this.someIpSdPortsField;
            }
            set {
                if ((this.someIpSdPortsField != value)) {
                    this.someIpSdPortsField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="GuidOfActiveColumnSet")]
        public string GuidOfActiveColumnSet {
            get {
                return this.guidOfActiveColumnSetField;
            }
            set {
                if ((this.guidOfActiveColumnSetField != value)) {
                    this.guidOfActiveColumnSetField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ProtocolType")]
        public ProtocolType ProtocolType {
            get {
                return this.protocolTypeField;
            }
            set {
                if ((this.protocolTypeField != value)) {
                    this.protocolTypeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Version")]
        public int Version {
            get {
                return this.versionField;
            }
            set {
                if ((this.versionField != value)) {
                    this.versionField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="KernelViewMode")]
        public KernelViewModeType KernelViewMode {
            get {
                return this.kernelViewModeField;
            }
            set {
                if ((this.kernelViewModeField != value)) {
                    this.kernelViewModeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="KernelSubViewMode")]
        public KernelSubViewModeType KernelSubViewMode {
            get {
                return this.kernelSubViewModeField;
            }
            set {
                if ((this.kernelSubViewModeField != value)) {
                    this.kernelSubViewModeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ScrollMode")]
        public ScrollModeType ScrollMode {
            get {
                return this.scrollModeField;
            }
            set {
                if ((this.scrollModeField != value)) {
                    this.scrollModeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="IdDisplayFormat")]
        public VisualType IdDisplayFormat {
            get {
                return this.idDisplayFormatField;
            }
            set {
                if ((this.idDisplayFormatField != value)) {
                    this.idDisplayFormatField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DataDisplayFormat")]
        public VisualType DataDisplayFormat {
            get {
                return this.dataDisplayFormatField;
            }
            set {
                if ((this.dataDisplayFormatField != value)) {
                    this.dataDisplayFormatField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="NameResolutionType")]
        public ResolutionType NameResolutionType {
            get {
                return this.nameResolutionTypeField;
            }
            set {
                if ((this.nameResolutionTypeField != value)) {
                    this.nameResolutionTypeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="BusStatisticsVisible")]
        public bool BusStatisticsVisible {
            get {
                return this.busStatisticsVisibleField;
            }
            set {
                if ((this.busStatisticsVisibleField != value)) {
                    this.busStatisticsVisibleField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="BusStatisticsWindowSize")]
        public int BusStatisticsWindowSize {
            get {
                return this.busStatisticsWindowSizeField;
            }
            set {
                if ((this.busStatisticsWindowSizeField != value)) {
                    this.busStatisticsWindowSizeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DecodingWindowVisible")]
        public bool DecodingWindowVisible {
            get {
                return this.decodingWindowVisibleField;
            }
            set {
                if ((this.decodingWindowVisibleField != value)) {
                    this.decodingWindowVisibleField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DecodingWindowSize")]
        public int DecodingWindowSize {
            get {
                return this.decodingWindowSizeField;
            }
            set {
                if ((this.decodingWindowSizeField != value)) {
                    this.decodingWindowSizeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DecodingWindowByteViewSize")]
        public int DecodingWindowByteViewSize {
            get {
                return this.decodingWindowByteViewSizeField;
            }
            set {
                if ((this.decodingWindowByteViewSizeField != value)) {
                    this.decodingWindowByteViewSizeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="UseWireSharkDissectors")]
        public bool UseWireSharkDissectors {
            get {
                return this.useWireSharkDissectorsField;
            }
            set {
                if ((this.useWireSharkDissectorsField != value)) {
                    this.useWireSharkDissectorsField = value;
                }
            }
        }

        /// <remarks/>
        public MonitoringViewSettings(SerializationV2.MonitoringViewSettings monitoringViewSettingsOld) {
            this.GuidOfActiveColumnSet = Guid.NewGuid().ToString();
            this.protocolTypeField = monitoringViewSettingsOld.ProtocolType.MapEnum<ProtocolType>();
            this.versionField = 1;
            this.kernelViewModeField = monitoringViewSettingsOld.KernelViewMode.MapEnum<KernelViewModeType>();
            this.kernelSubViewModeField = monitoringViewSettingsOld.KernelSubViewMode.MapEnum<KernelSubViewModeType>();
            this.scrollModeField = monitoringViewSettingsOld.ScrollMode.MapEnum<ScrollModeType>();
            this.idDisplayFormatField = monitoringViewSettingsOld.IdDisplayFormat.MapEnum<VisualType>();
            this.dataDisplayFormatField = monitoringViewSettingsOld.DataDisplayFormat.MapEnum<VisualType>();
            this.nameResolutionTypeField = ResolutionType.None; // There was no old persistent variable value to map ...
            this.busStatisticsVisibleField = monitoringViewSettingsOld.BusStatisticsVisible;
            this.busStatisticsWindowSizeField = 500; // There was no old persistent variable value to map ...
            this.decodingWindowVisibleField = true; // There was no old persistent variable value to map ...
            this.decodingWindowSizeField = 330; // There was no old persistent variable value to map ...
            this.decodingWindowByteViewSizeField = 100; // There was no old persistent variable value to map ...
            this.columnSetField = new List<ColumnSet>();
            ColumnSet clmnSet = new ColumnSet() {
                ColumnSetting = (from p in monitoringViewSettingsOld.ConfiguredColumns select ConvertColumnSettingToColumn(p)).ToList(),
                Name = "User Configuration 1",
                Guid = this.GuidOfActiveColumnSet,
                Semantic = ColumnSetSemanticType.User};
            this.SomeIpSdPorts = new SomeIpSdPorts();
            // As with this version of the XML the list became mandatory loaded from this old xml. 
            this.columnSetField.Add(clmnSet);
        }

        /// <remarks/>
        public MonitoringViewSettings(torneTec.BusNavigator.Internal.MonitoringViewSettings.IMonitorDefaultSetting iMonitorDefaultSetting) {
            this.guidOfActiveColumnSetField = iMonitorDefaultSetting.GuidOfActiveColumnSet;
            this.protocolTypeField = iMonitorDefaultSetting.ProtocolType.MapEnum<ProtocolType>();
            this.versionField = 1;
            this.kernelViewModeField = iMonitorDefaultSetting.KernelViewMode.MapEnum<KernelViewModeType>();
            this.kernelSubViewModeField = iMonitorDefaultSetting.KernelSubViewMode.MapEnum<KernelSubViewModeType>();
            this.scrollModeField = iMonitorDefaultSetting.ScrollMode.MapEnum<ScrollModeType>();
            this.idDisplayFormatField = iMonitorDefaultSetting.IdDisplayFormat.MapEnum<VisualType>();
            this.dataDisplayFormatField = iMonitorDefaultSetting.DataDisplayFormat.MapEnum<VisualType>();
            this.nameResolutionTypeField = iMonitorDefaultSetting.NameResolutionType.MapEnum<ResolutionType>();
            this.busStatisticsVisibleField = iMonitorDefaultSetting.BusStatisticsVisible;
            this.busStatisticsWindowSizeField = iMonitorDefaultSetting.BusStatisticsWindowSize;
            this.decodingWindowVisibleField = iMonitorDefaultSetting.DecodingWindowVisible;
            this.decodingWindowSizeField = iMonitorDefaultSetting.DecodingWindowSize;
            this.decodingWindowByteViewSizeField = iMonitorDefaultSetting.DecodingWindowByteViewSize;

            this.columnSetField = new List<ColumnSet>();
            foreach (var factoryCs in iMonitorDefaultSetting.FactoryDefaultColumnSets) {
                this.ColumnSet.Add(new ColumnSet(factoryCs, iMonitorDefaultSetting.ProtocolType.ConvertToBusType() ));
            }
            foreach (var workingCs in iMonitorDefaultSetting.WorkingColumnSets) {
                this.ColumnSet.Add(new ColumnSet(workingCs, iMonitorDefaultSetting.ProtocolType.ConvertToBusType() ));
            }
            this.SomeIpSdPorts = new SomeIpSdPorts();
            foreach (var item in iMonitorDefaultSetting.SomeIpSdPorts) {
                this.SomeIpSdPorts.Ports.Add(new SomeIpSdPort(item));
            }
        }

        /// <remarks/>
        public MonitoringViewSettings(torneTec.BusNavigator.Internal.MonitoringViewSettings.IMonitorSetting monitorSetting) {
            BusType bt = BusType.CAN;
            this.ProtocolType = torneTec.BusNavigator.BusConfigurationManager.SerializationV4.ProtocolType.CAN;
            if (monitorSetting.Parent is torneTec.BusNavigator.Data.Model.UserObjects.Interfaces.IMonitor parent) {
                this.protocolTypeField = parent.ProtocolType.MapEnum<ProtocolType>();
                bt = parent.ProtocolType.ConvertToBusType();
            }
            this.versionField = 1;
            this.kernelViewModeField = monitorSetting.KernelViewMode.MapEnum<KernelViewModeType>();
            this.kernelSubViewModeField = monitorSetting.KernelSubViewMode.MapEnum<KernelSubViewModeType>();
            this.scrollModeField = monitorSetting.ScrollMode.MapEnum<ScrollModeType>();
            this.idDisplayFormatField = monitorSetting.IdDisplayFormat.MapEnum<VisualType>();
            this.dataDisplayFormatField = monitorSetting.DataDisplayFormat.MapEnum<VisualType>();
            this.nameResolutionTypeField = monitorSetting.NameResolutionType.MapEnum<ResolutionType>();
            this.busStatisticsVisibleField = monitorSetting.BusStatisticsVisible;
            this.busStatisticsWindowSizeField = monitorSetting.BusStatisticsWindowSize;
            this.decodingWindowVisibleField = monitorSetting.DecodingWindowVisible;
            this.decodingWindowSizeField = monitorSetting.DecodingWindowSize;
            this.decodingWindowByteViewSizeField = monitorSetting.DecodingWindowByteViewSize;
            this.useWireSharkDissectorsField = monitorSetting.UseWireSharkDissectors;
            List<ColumnSet> list = new List<ColumnSet>();
            list.Add(new ColumnSet(monitorSetting.ColumnSet, bt));
            this.columnSetField = list;
        }

        public torneTec.BusNavigator.Internal.MonitoringViewSettings.IMonitorSetting GetBnMonitorSettingInstance(torneTec.BusNavigator.Data.Model.UserObjects.Interfaces.IMonitor parent) {
            var bnMonitorSettings = new torneTec.BusNavigator.BusConfigurationDocument.MonitorSetting(parent);
            bnMonitorSettings.KernelViewMode = this.KernelViewMode.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.KernelViewModeType>();
            bnMonitorSettings.KernelSubViewMode = this.kernelSubViewModeField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.KernelSubViewModeType>();
            bnMonitorSettings.ScrollMode = this.scrollModeField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.ScrollModeType>();
            bnMonitorSettings.IdDisplayFormat = this.idDisplayFormatField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.VisualType>();
            bnMonitorSettings.DataDisplayFormat = this.dataDisplayFormatField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.VisualType>();
            bnMonitorSettings.NameResolutionType = this.nameResolutionTypeField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.ResolutionType>();
            bnMonitorSettings.BusStatisticsVisible = this.busStatisticsVisibleField;
            bnMonitorSettings.BusStatisticsWindowSize = this.busStatisticsWindowSizeField;
            bnMonitorSettings.DecodingWindowVisible = this.decodingWindowVisibleField;
            bnMonitorSettings.DecodingWindowSize = this.decodingWindowSizeField;
            bnMonitorSettings.DecodingWindowByteViewSize = this.decodingWindowByteViewSizeField;
            bnMonitorSettings.UseWireSharkDissectors = this.useWireSharkDissectorsField;
            bnMonitorSettings.ColumnSet = this.ColumnSet.First().GetBnInstance(parent.ProtocolType.ConvertToBusType());
            return bnMonitorSettings;
        }

        public torneTec.BusNavigator.Internal.MonitoringViewSettings.IMonitorDefaultSetting GetBnMonitorDefaultSettingInstance(object parent) {
            var bnMonitorDefaultSetting = new torneTec.BusNavigator.BusConfigurationDocument.MonitorDefaultSetting();
            bnMonitorDefaultSetting.GuidOfActiveColumnSet = this.guidOfActiveColumnSetField;
            bnMonitorDefaultSetting.ProtocolType = this.ProtocolType.MapEnum<torneTec.BusNavigator.Data.Model.Bus.Enums.ProtocolType>();
            bnMonitorDefaultSetting.Version = this.versionField;
            bnMonitorDefaultSetting.KernelViewMode = this.KernelViewMode.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.KernelViewModeType>();
            bnMonitorDefaultSetting.KernelSubViewMode = this.kernelSubViewModeField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.KernelSubViewModeType>();
            bnMonitorDefaultSetting.ScrollMode = this.scrollModeField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.ScrollModeType>();
            bnMonitorDefaultSetting.IdDisplayFormat = this.idDisplayFormatField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.VisualType>();
            bnMonitorDefaultSetting.DataDisplayFormat = this.dataDisplayFormatField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.VisualType>();
            bnMonitorDefaultSetting.NameResolutionType = this.nameResolutionTypeField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.ResolutionType>();
            bnMonitorDefaultSetting.BusStatisticsVisible= this.busStatisticsVisibleField;
            bnMonitorDefaultSetting.BusStatisticsWindowSize = this.busStatisticsWindowSizeField;
            bnMonitorDefaultSetting.DecodingWindowVisible = this.decodingWindowVisibleField;
            bnMonitorDefaultSetting.DecodingWindowSize = this.decodingWindowSizeField;
            bnMonitorDefaultSetting.DecodingWindowByteViewSize = this.decodingWindowByteViewSizeField;
            bnMonitorDefaultSetting.WorkingColumnSets = new torneTec.BusNavigator.BusConfigurationDocument.ObservableList<torneTec.BusNavigator.Internal.MonitoringViewSettings.IColumnSet>();
            foreach (var cS in this.ColumnSet.Where((a) => a.Semantic == ColumnSetSemanticType.User)) {
                bnMonitorDefaultSetting.WorkingColumnSets.Add(cS.GetBnInstance(bnMonitorDefaultSetting.ProtocolType.ConvertToBusType()));
            }
            bnMonitorDefaultSetting.FactoryDefaultColumnSets = new torneTec.BusNavigator.BusConfigurationDocument.ObservableList<torneTec.BusNavigator.Internal.MonitoringViewSettings.IColumnSet>();
            foreach (var cS in this.ColumnSet.Where(a => a.Semantic == ColumnSetSemanticType.FactoryDefault)) {
                bnMonitorDefaultSetting.FactoryDefaultColumnSets.Add(cS.GetBnInstance(bnMonitorDefaultSetting.ProtocolType.ConvertToBusType()));
            }
            bnMonitorDefaultSetting.SomeIpSdPorts = new torneTec.BusNavigator.BusConfigurationDocument.ObservableList<ushort>();
            foreach (var port in this.SomeIpSdPorts.Ports) {
                bnMonitorDefaultSetting.SomeIpSdPorts.Add(port.Number);
            }
            return bnMonitorDefaultSetting;
        }

        private Column ConvertColumnSettingToColumn(SerializationV2.ConfiguredColumnsColumnSetting setting) =>
             new Column {
                 ID = setting.ID,
                 IsConfigured = setting.IsConfigured,
                 SortOrder = setting.SortOrder.MapEnum<SortOrderType>(),
                 Width = setting.Width };
    }
}

namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4 {
    using System.Linq;
    using torneTec.BusNavigator.BusNavigatorCommonTypes;
    using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
    using torneTec.BusNavigator.Internal.MonitoringViewSettings;
    using torneTec.BusNavigator.Services.ErrorService;
    using torneTec.BusNavigator.Services.GlobalSettingsService;
    using Extensions = torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="BNVSerialization")]
    [System.Xml.Serialization.XmlRootAttribute("BNVSerialization", Namespace="", IsNullable=false)]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class BNVSerialization {
        private XMLVersion xMLVersionField;

        private System.Collections.Generic.List<Filter> filterField;

        private System.Collections.Generic.List<Monitor> monitorField;

        private System.Collections.Generic.List<Logger> loggerField;

        private System.Collections.Generic.List<Replay> replayField;

        private System.Collections.Generic.List<LoadedConfiguration> loadedConfigurationsField;

        private System.Collections.Generic.List<LoadedConfiguration> notLoadedConfigurationsField;

        public BNVSerialization() {
            this.XMLVersion = XMLVersion.Item400;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("XMLVersion")]
        public XMLVersion XMLVersion {
            get {
                return this.xMLVersionField;
            }
            set {
                if ((this.xMLVersionField.Equals(value) != true)) {
                    this.xMLVersionField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Filter")]
        public System.Collections.Generic.List<Filter> Filter {
            get {
                return this.filterField;
            }
            set {
                if ((this.filterField == value) != true) {
                    this.filterField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Monitor")]
        public System.Collections.Generic.List<Monitor> Monitor {
            get {
                return this.monitorField;
            }
            set {
                if ((this.monitorField == value) != true) {
                    this.monitorField = value;
                }
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Logger")]
        public System.Collections.Generic.List<Logger> Logger {
            get {
                return this.loggerField;
            }
            set {
                if ((this.loggerField == value) != true) {
                    this.loggerField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Replay")]
        public System.Collections.Generic.List<Replay> Replay {
            get {
                return this.replayField;
            }
            set {
                if ((this.replayField == value) != true) {
                    this.replayField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlElement("LoadedConfigurations", IsNullable=true)]
        public LoadedConfiguration[] LoadedConfigurations
        {
            get
            {
                return this.loadedConfigurationsField?.ToArray();
            }
            set
            {
                loadedConfigurationsField = value != null ? value.ToList() : null;
            }
        }

        [System.Xml.Serialization.XmlElement("NotLoadedConfigurations", IsNullable=true)]
        public LoadedConfiguration[] NotLoadedConfigurations
        {
            get
            {
                return this.notLoadedConfigurationsField?.ToArray();
            }
            set
            {
                notLoadedConfigurationsField = value != null ? value.ToList() : null;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<LoadedConfiguration> LoadedConfigurationsInternal
        {
            get
            {
                return this.loadedConfigurationsField;
            }
            set
            {
                if ((this.loadedConfigurationsField == value) != true)
                {
                    this.loadedConfigurationsField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<LoadedConfiguration> NotLoadedConfigurationsInternal
        {
            get
            {
                return this.notLoadedConfigurationsField;
            }
            set
            {
                if ((this.notLoadedConfigurationsField == value) != true)
                {
                    this.notLoadedConfigurationsField = value;
                }
            }
        }

        #region Methods
        public BNVSerialization(SerializationV2.BNVSerialization serialization)
        {
            this.xMLVersionField = XMLVersion.Item400;
            this.monitorField = new System.Collections.Generic.List<SerializationV4.Monitor>();
            this.replayField = new System.Collections.Generic.List<SerializationV4.Replay>();
            this.loggerField = new System.Collections.Generic.List<SerializationV4.Logger>();
            this.filterField = new System.Collections.Generic.List<SerializationV4.Filter>();


            if(serialization.LoadedConfigurations != null)
            {
                loadedConfigurationsField = new System.Collections.Generic.List<SerializationV4.LoadedConfiguration>();
                foreach (SerializationV2.LoadedConfiguration loadedConfiguration in serialization.LoadedConfigurations)
                {
                    this.loadedConfigurationsField.Add(new SerializationV4.LoadedConfiguration(loadedConfiguration.Name, loadedConfiguration.Accessor));
                }
            }
            
            if(serialization.NotLoadedConfigurations != null)
            {
                this.notLoadedConfigurationsField = new System.Collections.Generic.List<SerializationV4.LoadedConfiguration>();
                foreach (SerializationV2.LoadedConfiguration loadedConfiguration in serialization.NotLoadedConfigurations)
                {
                    this.notLoadedConfigurationsField.Add(new SerializationV4.LoadedConfiguration(loadedConfiguration.Name, loadedConfiguration.Accessor));
                }
            }

            foreach (SerializationV2.Monitor monitor in serialization.Monitor)
            {
                SerializationV4.Monitor serializationMonitor = new SerializationV4.Monitor()
                {
                    Name = monitor.Name,
                    ViewVisible = monitor.ViewVisible,
                    SyncMonitoringWithParent = monitor.SyncMonitoringWithParent,
                    RingBufferMode = Extensions.EnumExtensions.MapEnum<SerializationV4.RingBufferModeType>(monitor.RingBufferMode),
                    RingBufferSizeValue = monitor.RingBufferSizeValue,
                    ProtocolType = Extensions.EnumExtensions.MapEnum<ProtocolType>(monitor.ProtocolType),
                    UseJ1939PGNResolving = false, // Does not exist in old BNVSerialization; 
                    Accessor = monitor.Accessor,
                    UniqueObjectIdentifier = monitor.UniqueObjectIdentifier,
                    NameResolutionMappings = new NameResolutionMappings() // Was not available in old BNVSerialization
                };

                // Due to new Elements: Either deserialize them or create a default instance.
                if(monitor.MonitoringViewSettings != null)
                {
                    serializationMonitor.MonitoringViewSettings = new MonitoringViewSettings(monitor.MonitoringViewSettings);
                }
                else
                {
                    torneTec.BusNavigator.Data.Model.Bus.Enums.BusType busType = BusConfigurationDocument.ConfigurationHelper.ToBusType(serializationMonitor.ProtocolType.MapEnum<Data.Model.Bus.Enums.ProtocolType>());
                    BusNavigatorCommonTypes.Data.BusType tailhoredBusType = busType.ConvertAutomationToBusType();
                    Internal.MonitoringViewSettings.IColumnSet favoriteColumnSet = this.GetFavoriteColumnSet(busType);

                    ColumnSet nextColumnSetToUse = favoriteColumnSet != null ? new ColumnSet(favoriteColumnSet, tailhoredBusType) :
                        new ColumnSet()
                        {
                            ColumnSetting = new System.Collections.Generic.List<Column>(),
                            Name = "User Configuration 1",
                            Guid = System.Guid.NewGuid().ToString(),
                            Semantic = ColumnSetSemanticType.User
                        };

                    serializationMonitor.MonitoringViewSettings = new MonitoringViewSettings()
                    {
                        GuidOfActiveColumnSet = nextColumnSetToUse.Guid,
                        ColumnSet = new System.Collections.Generic.List<ColumnSet>() { nextColumnSetToUse }
                    };
                }

                this.monitorField.Add(serializationMonitor);
            }

            foreach (SerializationV2.Replay replay in serialization.Replay)
            {
                SerializationV4.Replay serializationReplay = new SerializationV4.Replay()
                {
                    Name = replay.Name,
                    LogFilePath = replay.LogFilePath,
                    Duration = replay.Duration,
                    NumberOfPasses = replay.NumberOfPasses,
                    StartMonitoringOnReplay = replay.StartMonitoringOnReplay,
                    RepeatType = Extensions.EnumExtensions.MapEnum<RepeatType>(replay.RepeatType),
                    ProtocolType = Extensions.EnumExtensions.MapEnum<SerializationV4.ProtocolType>(replay.ProtocolType),
                    Accessor = replay.Accessor,
                    ActiveSection = replay.ActiveSection,
                    UniqueObjectIdentifier = replay.UniqueObjectIdentifier                   
                };

                this.replayField.Add(serializationReplay);
            }

            foreach (SerializationV2.Logger logger in serialization.Logger)
            {
                SerializationV4.Logger serializationLogger = new SerializationV4.Logger()
                {
                    Name = logger.Name,
                    ProtocolType = Extensions.EnumExtensions.MapEnum<ProtocolType>(logger.ProtocolType),
                    LogFilePath = logger.LogFilePath,
                    Enabled = logger.Enabled,
                    Duration = logger.Duration,
                    Accessor = logger.Accessor,
                    ContinousLogging = logger.ContinousLogging,
                    EnableBusStatistics = logger.EnableBusStatistics,
                    OverwriteEnabled = logger.OverwriteEnabled,
                    TimeAxis = Extensions.EnumExtensions.MapEnum<TimeAxis>(logger.TimeAxis),
                    UniqueObjectIdentifier = logger.UniqueObjectIdentifier
                };

                this.loggerField.Add(serializationLogger);
            }

            foreach (SerializationV2.Filter filter in serialization.Filter)
            {
                SerializationV4.Filter serializationFilter = new SerializationV4.Filter()
                {
                    Name = filter.Name,
                    ProtocolType = Extensions.EnumExtensions.MapEnum<ProtocolType>(filter.ProtocolType),
                    Accessor = filter.Accessor,
                    Items = new System.Collections.Generic.List<object>(),
                    UniqueObjectIdentifier = filter.UniqueObjectIdentifier
                };

                foreach (object item in filter.Items)
                {
                    if (item is SerializationV2.FilterCondition conditon)
                    {
                        serializationFilter.Items.Add(new FilterCondition(conditon));
                    }
                }

                this.filterField.Add(serializationFilter);
            }
        }

        /// <summary>
        /// Retrieves the column set marked as current favorite for the specified bus type.
        /// </summary>
        /// <param name="busType">The bus type.</param>
        /// <returns>The current favorite column set for the bus type or null if none could be loaded.</returns>
        IColumnSet GetFavoriteColumnSet(BusNavigator.Data.Model.Bus.Enums.BusType busType)
        {
            IGlobalSettingsService globalSettingsService = BusNavigatorServiceProvider.GetService<IGlobalSettingsService>();
            if (globalSettingsService == null)
            {
                return null;
            }

            var defaultGuid = globalSettingsService.GetDefaultGuid(busType);
            var columnSets = globalSettingsService.GetColumnSets(busType);
            
            return columnSets?.SingleOrDefault(c => c.Guid == defaultGuid);
        }
        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Column")]
    [System.Xml.Serialization.XmlRootAttribute("Column", Namespace="", IsNullable=false)]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Column {
        private string iDField;
        private int widthField;
        private SortOrderType sortOrderField;
        private bool isConfiguredField;
        /// <remarks/>
        public Column() {
            this.ID = string.Empty;
            this.Width = 20;
            this.SortOrder = SortOrderType.Descending;
            this.IsConfigured = false;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ID")]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                if ((string.Equals(this.iDField, value) != true)) {
                    this.iDField = value;
                }
            }
        } 
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Width")]
        public int Width {
            get {
                return this.widthField;
            }
            set {
                if ((this.widthField.Equals(value) != true)) {
                    this.widthField = value;
                }
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SortOrder")]
        public SortOrderType SortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                if ((this.sortOrderField.Equals(value) != true)) {
                    this.sortOrderField = value;
                }
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "IsConfigured")]
        public bool IsConfigured {
            get {
                return this.isConfiguredField;
            }
            set {
                if ((this.isConfiguredField.Equals(value) != true)) {
                    this.isConfiguredField = value;
                }
            }
        }

        #region Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="Column"/> class serialization.
        /// </summary>
        /// <param name="iColumn">The i column.</param>
        /// <param name="busType">Type of the bus.</param>
        public Column(Internal.MonitoringViewSettings.IColumn iColumn, BusNavigatorCommonTypes.Data.BusType busType)
        {
            this.ID = string.Empty;
            // Though the following method seems to return values unexpectedly, it actually just fails if the property does not apply to the bus type specified.  
            if (PropertyHelper.TryGetEnumNameByPropertyId(busType, iColumn.ID, out string columnName))
            {
                this.ID = columnName;
            }
            this.widthField = iColumn.Width;
            this.sortOrderField = iColumn.SortOrder.MapEnum<SortOrderType>();
            this.isConfiguredField = iColumn.IsConfigured;
        }

        /// <summary>
        /// Gets the bn instance.
        /// </summary>
        /// <returns></returns>
        public Internal.MonitoringViewSettings.IColumn GetBnInstance(ColumnSet columnSet, BusNavigatorCommonTypes.Data.BusType busType)
        {
            BusConfigurationDocument.Column column = new BusConfigurationDocument.Column();

            // Though the following method seems to return values unexpectedly, it actually just fails if the property does not apply to the bus type specified.  
            // This is desired.
            if (PropertyHelper.TryGetPropertyIdByEnumValueName(busType, this.ID, out int propertyID))
            {
                column.ID = propertyID;
            }

            column.Width = this.Width;           
            column.SortOrder = this.sortOrderField.MapEnum<Internal.MonitoringViewSettings.SortOrderType>();
            column.IsConfigured = this.IsConfigured;
            return column;
        }
        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="ColumnSet")]
    [System.Xml.Serialization.XmlRootAttribute("ColumnSet", Namespace="", IsNullable=false)]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ColumnSet : System.ICloneable {
        private System.Collections.Generic.List<Column> columnSettingField;

        private string nameField;

        private ColumnSetSemanticType semanticField;

        private string guidField;

        public ColumnSet()
        {
        }

        public ColumnSet(System.Collections.Generic.List<Column> columnSetting, string name, ColumnSetSemanticType semantic, string guid)
        {
            this.columnSettingField = columnSetting;
            this.nameField = name;
            this.semanticField = semantic;
            this.guidField = guid;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Column")]
        public System.Collections.Generic.List<Column> ColumnSetting {
            get {
                return this.columnSettingField;
            }
            set {
                if ((this.columnSettingField == value) != true) {
                    this.columnSettingField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Guid")]
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                if ((string.Equals(this.guidField, value) != true)) {
                    this.guidField = value;
                }
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                if ((string.Equals(this.nameField, value) != true)) {
                    this.nameField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Semantic")]
        public ColumnSetSemanticType Semantic {
            get {
                return this.semanticField;
            }
            set {
                if ((this.semanticField.Equals(value) != true)) {
                    this.semanticField = value;
                }
            }
        }

        #region Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnSet"/> class.
        /// </summary>
        /// <param name="iColumnSet">The i column set.</param>
        /// <param name="busType">Type of the bus.</param>
        public ColumnSet(Internal.MonitoringViewSettings.IColumnSet iColumnSet, BusNavigatorCommonTypes.Data.BusType busType)
        {
            this.semanticField = iColumnSet.Semantic.MapEnum<SerializationV4.ColumnSetSemanticType>();
            this.nameField = iColumnSet.Name;
            this.guidField = iColumnSet.Guid;

            this.columnSettingField = new System.Collections.Generic.List<Column>();
            foreach (Internal.MonitoringViewSettings.IColumn column in iColumnSet.Columns)
            {
                this.columnSettingField.Add(new Column(column, busType));
            }
        }

        /// <summary>
        /// Gets the bn instance.
        /// </summary>
        /// <returns></returns>
        public Internal.MonitoringViewSettings.IColumnSet GetBnInstance(BusNavigatorCommonTypes.Data.BusType busType)
        {

            BusConfigurationDocument.ColumnSet bnColumnSet = new BusConfigurationDocument.ColumnSet()
            {
                Name = this.nameField,
                Semantic = this.semanticField.MapEnum<torneTec.BusNavigator.Internal.MonitoringViewSettings.ColumnSetSemanticType>(),
                Guid = this.guidField,
                Columns = new System.Collections.Generic.List<Internal.MonitoringViewSettings.IColumn>()
            };

            foreach (Column column in this.ColumnSetting)
            {
                bnColumnSet.Columns.Add(column.GetBnInstance(this, busType));
            }

            return bnColumnSet;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            ColumnSet returnColumnSet = new ColumnSet()
            {
                nameField = this.nameField,
                semanticField = this.semanticField,
                guidField = this.guidField,
                columnSettingField = new System.Collections.Generic.List<Column>()
            };

            foreach (Column column in this.ColumnSetting)
            {
                Column addColumn = new Column
                {
                    ID = column.ID,
                    Width = column.Width,
                    SortOrder = column.SortOrder,
                    IsConfigured = column.IsConfigured
                };
                returnColumnSet.columnSettingField.Add(addColumn);
            }

            return returnColumnSet;
        }
        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="EthernetFilterCondition")]
    [System.Xml.Serialization.XmlRootAttribute("EthernetFilterCondition", Namespace="", IsNullable=false)]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class EthernetFilterCondition {
        private string expressionField;

        /// <remarks/>
        public EthernetFilterCondition() {
            this.Expression = string.Empty;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Expression")]
        public string Expression {
            get {
                return this.expressionField;
            }
            set {
                if ((string.Equals(this.expressionField, value) != true)) {
                    this.expressionField = value;
                }
            }
        }

        #region Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetFilterCondition"/> class serialization.
        /// </summary>
        /// <param name="filterCondition">The filter condition.</param>
        public EthernetFilterCondition(Data.Model.UserObjects.Interfaces.IEthernetFilterCondition filterCondition)
        {
            this.Expression = filterCondition.Expression;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetFilterCondition"/> class copy.
        /// </summary>
        /// <param name="bnFilterCondition">The bn filter condition.</param>
        public EthernetFilterCondition(EthernetFilterCondition bnFilterCondition)
        {
            this.Expression = bnFilterCondition.Expression;
        }

        /// <summary>
        /// Gets the bn instance.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public Data.Model.UserObjects.Interfaces.IEthernetFilterCondition GetBnInstance(object parent)
        {
            BusConfigurationDocument.EthernetFilterCondition condition = new BusConfigurationDocument.EthernetFilterCondition(parent);
            condition.Expression = Expression;

            return condition;
        }
        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, TypeName="Filter")]
    [System.Xml.Serialization.XmlRootAttribute("Filter", Namespace="", IsNullable=false)]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Filter {
        private System.Collections.Generic.List<object> itemsField;

        private string nameField;

        private ProtocolType protocolTypeField;

        private string accessorField;

        private string uniqueObjectIdentifierField;

        /// <remarks/>
        public Filter() {
            this.Name = string.Empty;
            this.ProtocolType = ProtocolType.CAN;
            this.Accessor = string.Empty;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FilterCondition", typeof(FilterCondition))]
        [System.Xml.Serialization.XmlElementAttribute("FlexRayFilterCondition", typeof(FlexRayFilterCondition))]
        [System.Xml.Serialization.XmlElementAttribute("EthernetFilterCondition", typeof(EthernetFilterCondition))]
        public System.Collections.Generic.List<object> Items {
            get {
                return this.itemsField;
            }
            set {
                if ((this.itemsField == value) != true) {
                    this.itemsField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                if ((string.Equals(this.nameField, value) != true)) {
                    this.nameField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ProtocolType")]
        public ProtocolType ProtocolType {
            get {
                return this.protocolTypeField;
            }
            set {
                if ((this.protocolTypeField.Equals(value) != true)) {
                    this.protocolTypeField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Accessor")]
        public string Accessor {
            get {
                return this.accessorField;
            }
            set {
                if ((string.Equals(this.accessorField, value) != true)) {
                    this.accessorField = value;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "UniqueObjectIdentifier")]
        public string UniqueObjectIdentifier {
            get {
                return this.uniqueObjectIdentifierField;
            }
            set {
                if ((string.Equals(this.uniqueObjectIdentifierField, value) != true)) {
                    this.uniqueObjectIdentifierField = value;
                }
            }
        }

        #region Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="Filter"/> class.
        /// </summary>
        /// <param name="monitoringFilter">The monitoring filter.</param>
        public Filter(Data.Model.UserObjects.Interfaces.IMonitoringFilter monitoringFilter)
        {
            this.Name = monitoringFilter.Name;
            this.ProtocolType = monitoringFilter.ProtocolType.MapEnum<SerializationV4.ProtocolType>();
            this.UniqueObjectIdentifier = monitoringFilter.UniqueObjectIdentifier;

            try
            {
                this.Accessor = BusConfigurationManager.Helper.ServiceProviderHelper.GetService<Accessor.IBusAccessManager>().GetSerializationInfo(monitoringFilter.Parent);
            }
            catch(System.Exception)
            {
                BusNavigatorServiceProvider.GetService<IErrorMessageService>().AddToLogView((uint)MessageNumber.ConfigurationNotSaved, Severity.Error, "Monitoring Filter", this.Name);
            }

            this.itemsField = new System.Collections.Generic.List<object>();
            switch (this.ProtocolType)
            {
                case ProtocolType.CAN:
                case ProtocolType.LIN:
                case ProtocolType.J1939:
                    foreach (torneTec.BusNavigator.Data.Model.UserObjects.Interfaces.IFilterCondition filterCondition in monitoringFilter.FilterConditions)
                    {
                        this.itemsField.Add(new SerializationV4.FilterCondition(filterCondition));
                    }
                    break;

                case ProtocolType.FLEXRAY:
                    break;
                    
                case ProtocolType.ETHERNET:
                    foreach (torneTec.BusNavigator.Data.Model.UserObjects.Interfaces.IEthernetFilterCondition filterCondition in monitoringFilter.EthernetFilterConditions)
                    {
                        this.itemsField.Add(new SerializationV4.EthernetFilterCondition(filterCondition));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gets the bn instance.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public Data.Model.UserObjects.Interfaces.IMonitoringFilter GetBnInstance(object parent)
        {
            BusConfigurationDocument.MonitoringFilter filter = new BusConfigurationDocument.MonitoringFilter(parent, this.UniqueObjectIdentifier, this.Name, this.ProtocolType.MapEnum<Data.Model.Bus.Enums.ProtocolType>());
            switch(filter.ProtocolType)
            {
                case Data.Model.Bus.Enums.ProtocolType.CAN:
                case Data.Model.Bus.Enums.ProtocolType.LIN:
                case Data.Model.Bus.Enums.ProtocolType.J1939:
                    foreach (FilterCondition condition in this.itemsField)
                    {
                        filter.FilterConditions.Add(condition.GetBnInstance(filter));
                    }

                    break;

                case Data.Model.Bus.Enums.ProtocolType.FlexRay:
                    break;
                    
                case Data.Model.Bus.Enums.ProtocolType.Ethernet:
                    foreach (EthernetFilterCondition condition in this.itemsField)
                    {
                        filter.EthernetFilterConditions.Add(condition.GetBnInstance(filter));
                    }

                    break;                    
            }

            return filter;
        }
        #endregion
    }
}

using System;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusConfigurationManager.Helper;
using torneTec.BusNavigator.Accessor;

namespace torneTec.BusNavigator.BusConfigurationManager.SerializationV4;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wscf", "0.7.6319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true, ElementName = "LoadedConfiguration")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName = "LoadedConfiguration")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public class LoadedConfiguration
{

	private string name;

	private string accessor;

	public LoadedConfiguration()
	{
	}
	public LoadedConfiguration(string name, string accessor)
	{
		this.name = name;
		this.accessor = accessor;
	}
	[System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Name")]
	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			if (this.name != value)
			{
				this.name = value;
			}
		}
	}

	[System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Accessor")]
	public string Accessor
	{
		get
		{
			return this.accessor;
		}
		set
		{
			if (this.accessor != value)
			{
				this.accessor = value;
			}
		}
	}
	#region Extension methods
	public LoadedConfiguration(IHardware loadedHardware)
	{

		try
		{
			this.Name = loadedHardware.Name;
			this.Accessor = ServiceProviderHelper.GetService<IBusAccessManager>().GetSerializationInfo(loadedHardware);
		}
		catch (Exception)
		{
			BusNavigatorServiceProvider
								.GetService<IErrorMessageService>()
								.AddToLogView((uint)MessageNumber.ConfigurationNotSaved,
											  Severity.MessageBox,
											  new string[] { "LoadedConfiguration", loadedHardware.Name });
		}
	}
	#endregion
}

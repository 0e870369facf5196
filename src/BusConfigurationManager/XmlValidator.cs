/*
 * Checks XSD text, and XML text against that XSD, reporting each problem through ErrorHandler and
 * answering true or false. Both public methods reset one static flag to true.
 * ValidateSchemaCallBack clears that flag whenever the schema reader, the schema set or the XML
 * reader raises a validation event, and a caught exception in either method clears it too. Because
 * the flag is static, each call's result is read from state shared by the whole class.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// Encapsulates the XML document validation methods
    /// </summary>
    public sealed class XmlValidator
    {
        /// <summary>
        /// Set true at the start of each validation and set false by the callback or a caught
        /// exception; its value at the end is what the public method returns.
        /// </summary>
        private static bool isXmlValid;

        /// <summary>
        /// Private, so no instance can be created outside the class; all members are static.
        /// </summary>
        private XmlValidator()
        { }

        /// <summary>
        /// Validates the XSD contents.
        /// </summary>
        /// <param name="xsdContents">contents of the XSD.</param>
        /// <returns></returns>
        public static bool ValidateSchema(string xsdContents)
        {
            isXmlValid = true;
            XmlSchema schema = null;
            StringReader xsdStream = null;
            try
            {
                xsdStream = new StringReader(xsdContents);
                // With a handler supplied, Read passes schema syntax problems to the callback
                // instead of throwing for them, so they show up through the flag.
                schema = XmlSchema.Read(xsdStream, ValidateSchemaCallBack);
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                schemaSet.Add(schema);
                schemaSet.ValidationEventHandler += ValidateSchemaCallBack;
                // Compile raises semantic schema errors to the handler attached just above, which
                // is why the handler is added before this call.
                schemaSet.Compile();
            }
            catch (Exception ex)
            {
                ErrorHandler.SetStackTraceMessage("Error......" + ex.Message + Environment.NewLine
                      + ex.StackTrace);

                // An exception, such as one from malformed text, marks the result invalid even if
                // the callback never ran.
                isXmlValid = false;
            }
            finally
            {
                if (xsdStream != null)
                {
                    xsdStream.Close();
                    xsdStream = null;
                }
            }

            return isXmlValid;
        }

        /// <summary>
        /// Validates the XML contents.
        /// </summary>
        /// <param name="xsdContents">contents of the XSD.</param>
        /// <param name="xmlContents">contents of the XML.</param>
        /// <returns></returns>
        public static bool ValidateXml(string xsdContents, string xmlContents)
        {
            isXmlValid = true;
            XmlSchema schema = null;
            StringReader xsdStream = null;
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            try
            {
                xsdStream = new StringReader(xsdContents);
                schema = XmlSchema.Read(xsdStream, ValidateSchemaCallBack);
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                schemaSet.Add(schema);
                schemaSet.ValidationEventHandler += ValidateSchemaCallBack;
                schemaSet.Compile();

                settings.Schemas.Add(schemaSet);
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationEventHandler += ValidateSchemaCallBack;

                // The XML is parsed only if the schema was read and compiled without any callback;
                // otherwise the method returns false without looking at the XML.
                if (isXmlValid == true)
                {
                    xsdStream = new StringReader(xmlContents);
                    // The loop after Create reads node by node and stops at the first validation
                    // event, since the callback clears the flag, so later errors in the document
                    // are not reported.
                    reader = XmlReader.Create(xsdStream, settings);
                    while (reader.Read() && isXmlValid) ;
                }
            }

            catch (Exception ex)
            {
                // Unlike ValidateSchema, this path also logs the exception message to the log view
                // as an invalid-content error.
                ErrorHandler.AddToLogView(Convert.ToInt32(CommonError.InvalidXmlContent), Severity.Error, new string[] { ex.Message });

                ErrorHandler.SetStackTraceMessage("Error......" + ex.Message + Environment.NewLine
                             + ex.StackTrace);
                isXmlValid = false;
            }
            finally
            {
                if (xsdStream != null)
                {
                    xsdStream.Close();
                    xsdStream = null;
                }

                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
            }

            return isXmlValid;
        }

        private static void ValidateSchemaCallBack(object sender, ValidationEventArgs e)
        {
            // Every event turns the result false, because the severity carried in e is never
            // inspected, so a warning fails validation just as an error does.
            isXmlValid = false;
            ErrorHandler.AddToLogView(Convert.ToInt32(CommonError.InvalidXmlContent), Severity.Error, new string[] { e.Message });

            ErrorHandler.SetStackTraceMessage("Error......"
                + e.Message + Environment.NewLine);
        }
    }
}

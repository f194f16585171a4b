namespace Elmelio.Dts.Design
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing;
	using System.Reflection;
	using System.IO;
	using Microsoft.SqlServer.Dts.Pipeline;
	using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
	using Microsoft.SqlServer.Dts.Runtime;
	using Microsoft.SqlServer.Dts.Design;
	using Microsoft.Win32;

	/// <summary>
	/// A collection of common functions that can be used to support the Dts UI and the Custom UI
	/// </summary>
	public sealed class CommonUI
	{
		public const string CustomPropertyColumnTag = "CustomProperty";

		//No need to create a public instantiation for this type
		private CommonUI()
		{
		}

		/// <summary>
		/// This routine assumes that all necessary checks have been made to validate 
		/// that the passed in object is an integer value
		/// </summary>
		/// <param name="value">an object containing and integer</param>
		/// <returns>an integer</returns>
		public static int ConvertToInt(object value)
		{
			// Null maps to -1 instead of throwing, so a null and a stored -1 look the same to the
			// caller.
			if (value == null)
				return -1;

			// Other values go through Convert.ToInt32 with the current culture. The string "42"
			// gives 42, a double 2.5 rounds to even and gives 2, and text that is not an integer
			// throws FormatException or OverflowException.
			return Convert.ToInt32(value, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// This method will measure the total size of the string being passed in.  
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="buffer">The string to measure</param>
		/// <param name="font">The font that the string will use when displayed</param>
		/// <returns></returns>
		public static int MeasureDisplayStringWidth(Graphics graphics, string buffer, Font font) 
		{ 
			StringFormat stringFormat = new StringFormat(); 
			// The 1000 by 1000 layout box bounds the measurement, so for text wider than 1000
			// pixels the result is not a single-line width.
			RectangleF rectangleF = new RectangleF(0.0F, 0.0F, 1000.0F, 1000.0F); 
			// One range covers the whole string, so region 0 holds the bounds of all of it.
			CharacterRange[] characterRange = {new CharacterRange(0, buffer.Length)}; 
			stringFormat.SetMeasurableCharacterRanges(characterRange); 
			Region[] stringRegions = graphics.MeasureCharacterRanges(buffer, font, rectangleF, stringFormat); 
			// The right edge plus one is truncated, so a right edge at 57.3 gives 58 and an edge
			// at exactly 57.0 also gives 58.
			rectangleF = stringRegions[0].GetBounds(graphics); 
			stringFormat.Dispose();
			foreach (Region stringRegion in stringRegions) stringRegion.Dispose();
			// round the size to the nearest pixel */ 
			return (int)(rectangleF.Right + 1.0F); 
		}
 
		/// <summary>
		/// This method will create the tooltip to display the column information.
		/// </summary>
		/// <param name="column">A valid Dts output column.</param>
		/// <returns>A string containing the tooltip.</returns>
		[CLSCompliant(false)]
		public static string GetColumnToolTipText(IDTSVirtualInputColumn100 column)
		{ 
			// A new Application is created on each call only to map the column's DataType to its
			// type name and enum name.
			DataTypeInfo dtInfo = new Application().DataTypeInfoFromDataType(column.DataType); 
			// Fields are separated by Environment.NewLine. This overload adds the source and
			// upstream component names after the lineage ID.
			string toolTip = 
				"Column name: " + column.Name + Environment.NewLine + 
				"Data type: " + dtInfo.TypeName + " [" + dtInfo.TypeEnumName + "]" + Environment.NewLine +  
				"Length: " + column.Length.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Scale: " + column.Scale.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Precision: " + column.Precision.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Lineage ID: " + column.LineageID.ToString(System.Globalization.CultureInfo.CurrentCulture) + 
				Environment.NewLine + 
				"Source Component: " + column.SourceComponent + Environment.NewLine + 
				"Upstream Component: " + column.UpstreamComponentName;
			return toolTip;
		}

		/// <summary>
		/// This method will create the tooltip to display the column information.
		/// </summary>
		/// <param name="column">A valid Dts output column.</param>
		/// <returns>A string containing the tooltip.</returns>
		[CLSCompliant(false)]
		public static string GetColumnToolTipText(IDTSExternalMetadataColumn100 column)
		{ 
			DataTypeInfo dtInfo = new Application().DataTypeInfoFromDataType(column.DataType); 
			// External metadata columns get no lineage ID or component lines, only name, type,
			// length, scale and precision.
			string toolTip = 
				"Column name: " + column.Name + Environment.NewLine + 
				"Data type: " + dtInfo.TypeName + " [" + dtInfo.TypeEnumName + "]" + Environment.NewLine +  
				"Length: " + column.Length.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Scale: " + column.Scale.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Precision: " + column.Precision.ToString(System.Globalization.CultureInfo.CurrentCulture);
			return toolTip;
		}

		/// <summary>
		/// This method will create the tooltip to display the column information.
		/// </summary>
		/// <param name="column">A valid Dts output column.</param>
		/// <returns>A string containing the tooltip.</returns>
		[CLSCompliant(false)]
		public static string GetColumnToolTipText(IDTSInputColumn100 column)
		{ 
			DataTypeInfo dtInfo = new Application().DataTypeInfoFromDataType(column.DataType); 
			// Same as the virtual input column text but without the source component line.
			string toolTip = 
				"Column name: " + column.Name + Environment.NewLine + 
				"Data type: " + dtInfo.TypeName + " [" + dtInfo.TypeEnumName + "]" + Environment.NewLine +  
				"Length: " + column.Length.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Scale: " + column.Scale.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Precision: " + column.Precision.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Lineage ID: " + column.LineageID.ToString(System.Globalization.CultureInfo.CurrentCulture) + 
				Environment.NewLine + 		
				"Upstream Component: " + column.UpstreamComponentName;
			return toolTip;
		}
 
		/// <summary>
		/// This method will create the tooltip to display the column information.
		/// </summary>
		/// <param name="column">A valid Dts output column.</param>
		/// <returns>A string containing the tooltip.</returns>
		[CLSCompliant(false)]
		public static string GetColumnToolTipText(IDTSOutputColumn100 column)
		{ 
			DataTypeInfo dtInfo = new Application().DataTypeInfoFromDataType(column.DataType); 
			// Output columns end at the lineage ID, with no component lines.
			string toolTip = 
				"Column name: " + column.Name + Environment.NewLine + 
				"Data type: " + dtInfo.TypeName + " [" + dtInfo.TypeEnumName + "]" + Environment.NewLine +  
				"Length: " + column.Length.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Scale: " + column.Scale.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Precision: " + column.Precision.ToString(System.Globalization.CultureInfo.CurrentCulture) + Environment.NewLine + 
				"Lineage ID: " + column.LineageID.ToString(System.Globalization.CultureInfo.CurrentCulture);
			return toolTip;
		}

		/// <summary>
		/// This method will return the related description attribute of an enum type.
		/// </summary>
		/// <param name="value">A enum value to retrieve the description attribute for.</param>
		/// <returns>A string containing the description related to the enum value.</returns>
		public static string GetEnumDescription(Enum value)
		{
			// The field is looked up by member name, so the value must be a single named member of
			// its enum. A member without a DescriptionAttribute falls back to its name.
			FieldInfo fi = value.GetType().GetField(value.ToString());
			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
			return (attributes.Length > 0) ? attributes[0].Description : value.ToString();
		}

		/// <summary>
		/// This method will return a string array of all the enum descriptions contained in the type.
		/// </summary>
		/// <param name="type">A type containing the enums to retrieve the description attribute for.</param>
		/// <returns>A string array conatining the descriptions related to the enum values.</returns>
		public static string[] GetEnumDescriptions(Type type)
		{
			FieldInfo[] fields = type.GetFields(); 
			// The first field from GetFields is skipped and the array is one shorter than the
			// field list, so entry i-1 holds field i. Members without a DescriptionAttribute
			// contribute their field name.
			string[] descriptions = new string[fields.Length - 1]; // exclusing the __value field
			for(int i = 1; i < fields.Length; i++)
			{
				FieldInfo fi = (FieldInfo)fields[i];
				DescriptionAttribute[] att = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false) ;
				descriptions[i-1] = (att.Length > 0) ? att[0].Description : fi.Name;
			}
			return descriptions;
		}

		/// <summary>
		/// Handles key press events for numeric property grid events or controls.
		/// </summary>
		/// <param name="eventArgs">A KeyPressEventArgs containing the information regarding the key press event</param>
		public static void NumericKeyPress(ref System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Only digits and backspace get through, so minus signs, decimal points and separators
			// are rejected. char.IsNumber also accepts other Unicode numeric characters such as
			// superscripts and fractions.
			if (char.IsNumber(eventArgs.KeyChar) || eventArgs.KeyChar == '\b')
				eventArgs.Handled = false;
			else
				eventArgs.Handled = true;
		}

		/// <summary>
		/// Retrieve the path to the specified physical directory.  If no path type is passed in the DTS root path is retrieved.
		/// </summary>
		/// <param name="pathType">The full path to the physical direcory to return.  null to return the DTS root path.</param>
		/// <param name="fileName">A full file name to return the path and file name to.</param>
		/// <returns>Returns the full physical path based on the parameters passed in.</returns>
		public static string GetDtsPath(DtsFolderType pathType, string fileName)
		{
			// The install root is read from the default value of this machine-wide registry key.
			RegistryKey rkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\150\SSIS\Setup\DTSPath");
			// A root request returns the full path of that value and ignores fileName.
			if (pathType == DtsFolderType.Root)
				return Path.GetFullPath(rkey.GetValue(null).ToString());

			// Any other folder type becomes a subfolder named after its enum member; a null
			// fileName returns just that folder.
			string pathName = Enum.GetName(typeof(DtsFolderType), pathType);
			string path = Path.Combine(rkey.GetValue(null).ToString(), pathName);
			
			if (fileName != null)
				path = Path.Combine(path, fileName);	

			return path;
		}

		/// <summary>
		/// Retrieve the path to the specified physical directory.  If no path type is passed in the DTS root path is retrieved.
		/// </summary>
		/// <param name="pathType">The full path to the physical direcory to return.  null to return the DTS root path.</param>
		/// <returns>Returns the full physical path based on the parameters passed in.</returns>
		public static string GetDtsPath(DtsFolderType pathType)
		{	
			return GetDtsPath(pathType, null);
		}

		/// <summary>
		/// Retrieve the path to the Dts root
		/// </summary>
		/// <returns>Returns the full physical path based on the parameters passed in.</returns>
		public static string GetDtsPath()
		{	
			return GetDtsPath(DtsFolderType.Root, null);
		}

		/// <summary>
		/// This method will transer all properties from one object to the other object where 
		/// the property name and type match and the source object can read the property and the destination object can write to it.
		/// </summary>
		/// <param name="source">A source object</param>
		/// <param name="destination">A destination object</param>
		public static void TransferObjectProperties(object source, object destination)
		{
			Type sourceType = source.GetType();
			PropertyInfo[] sourceProperties = sourceType.GetProperties();			

			Type destinationType = destination.GetType();
			PropertyInfo[] destinationProperties = destinationType.GetProperties();			

			// Copies every property whose name and exact type match. Sources that cannot be read
			// and destinations that cannot be written are skipped. The types must be equal, not
			// just assignable, so an int is not copied into a long. Each source is compared with
			// every destination.
			for (int i1 = 0; i1 < sourceProperties.Length; i1++)
			{
				PropertyInfo sourcePropertyInfo = sourceProperties[i1];
				for (int i2 = 0; i2 < destinationProperties.Length; i2++)
				{
					PropertyInfo destinationPropertyInfo = destinationProperties[i2];
					if (destinationPropertyInfo.CanWrite)
					{
						if (sourcePropertyInfo.CanRead) 
						{
							if ((sourcePropertyInfo.Name == destinationPropertyInfo.Name) && (sourcePropertyInfo.PropertyType == destinationPropertyInfo.PropertyType))
							{
								object sourcePropertyValue = sourcePropertyInfo.GetValue(source, null);
								destinationProperties[i2].SetValue(destination, sourcePropertyValue, null);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This method will return an Icon read from another assembly.
		/// </summary>
		/// <param name="assemblyFullName">A valid assembly full name containing strong name details.</param>
		/// <param name="iconResource">The icon resource to return.</param>
		/// <returns>Returns a valid icon object.</returns>
		public static Icon GetIconFromAssembly(string assemblyFullName, string iconResource)
		{
			Icon ico = null;
			// Assembly.Load throws if the assembly cannot be resolved. A missing resource only
			// gives a null result, and the resource name must match the full manifest name
			// case-sensitively.
			Assembly asm = Assembly.Load(assemblyFullName);
			Stream stream = asm.GetManifestResourceStream(iconResource);
			if (stream != null)
			{
				ico = new Icon(stream);
			}
			return ico;
		}

		/// <summary>
		/// This method will return an icon from a bitmap.
		/// </summary>
		/// <param name="image">Bitmap containing an icon.</param>
		/// <returns>Returns a valid icon object.</returns>
		public static Icon GetIcon(Bitmap image)
		{
			// Without a color, MakeTransparent uses the bitmap's lower-left pixel as the
			// transparent color. It changes the bitmap passed in.
			image.MakeTransparent();
			return Icon.FromHandle(image.GetHicon());
		}

		/// <summary>
		/// This method will return an icon from a bitmap making a transparency color transparent.
		/// </summary>
		/// <returns>Returns a valid icon object.</returns>
		public static Icon GetIcon(Bitmap image, Color transparency)
		{
			// The bitmap passed in is changed in place so that every pixel of the given color
			// becomes transparent.
			image.MakeTransparent(transparency);
			return Icon.FromHandle(image.GetHicon());
		}

		/// <summary>
		/// This method will return an icon from a connection manager.
		/// </summary>
		/// <param name="type">The type of the connection manager.</param>
		/// <returns>Returns a valid icon object or null.</returns>
		public static Icon GetIconFromConnection(Type type)
		{
			Icon ico = null;
			// Returns null when the type lacks the attribute or its assembly has no resource named
			// by IconResource.
			DtsConnectionAttribute attribute = Attribute.GetCustomAttribute(type, typeof(DtsConnectionAttribute)) as DtsConnectionAttribute;
			if (attribute != null)
			{
				Stream stream = type.Assembly.GetManifestResourceStream(attribute.IconResource);
				if (stream != null) ico = new Icon(stream);
			}
			return ico;
		}

		/// <summary>
		/// This method will return an icon from a Pipeline component.
		/// </summary>
		/// <param name="type">The type of the Pipeline component</param>
		/// <returns>Returns a valid icon object or null.</returns>
		public static Icon GetIconFromPipelineComponent(Type type)
		{
			Icon ico = null;
			// Returns null under the same two conditions as the connection lookup.
			DtsPipelineComponentAttribute attribute = Attribute.GetCustomAttribute(type, typeof(DtsPipelineComponentAttribute)) as DtsPipelineComponentAttribute;
			if (attribute != null)
			{				
				Stream stream = type.Assembly.GetManifestResourceStream(attribute.IconResource);
				if (stream != null) ico = new Icon(stream);
			}
			return ico;
		}

		/// <summary>
		/// This method will return an icon from a Task.
		/// </summary>
		/// <param name="type">The type of the Task.</param>
		/// <returns>Returns a valid icon object or null.</returns>
		public static Icon GetIconFromTask(Type type)
		{
			Icon ico = null;
			// Returns null under the same two conditions as the connection lookup.
			DtsTaskAttribute attribute = Attribute.GetCustomAttribute(type, typeof(DtsTaskAttribute)) as DtsTaskAttribute;
			if (attribute != null)
			{
				Stream stream = type.Assembly.GetManifestResourceStream(attribute.IconResource);
				if (stream != null) ico = new Icon(stream);
			}
			return ico;
		}

		/// <summary>
		/// This will try and read the details of the error from the IErrorCollection interface and convert them into text to append to the passed in exception message.
		/// </summary>
		/// <param name="errorCollectionService">The instance of a IErrorCollectionService to try and retrieve the error info interfaces from.</param>
		/// <param name="ex">The exception or null of the exception that raised the errors.</param>
		/// <returns>A string containing the original message plus the exception message or null if no messages</returns>
		public static string GetErrorCollectionServiceMessage(IErrorCollectionService errorCollectionService, Exception ex)
		{
			System.Text.StringBuilder message = new System.Text.StringBuilder();
			// GetErrors results are used only when they implement IList of IComponentErrorInfo;
			// otherwise the exception's message is returned, or null when none was passed.
			System.Collections.Generic.IList<IComponentErrorInfo> errors = errorCollectionService.GetErrors() as System.Collections.Generic.IList<IComponentErrorInfo>;
			if (errors == null) return ex?.Message;
			for (int i = 0; i < errors.Count; i++)
			{
				IComponentErrorInfo componentErrorInfo = errors[i];
				// Only warnings and errors are collected. A zero error code prints the description
				// alone, and any other code prints as "code, description", for example "5, Column
				// is missing".
				if (componentErrorInfo.Level == System.Diagnostics.TraceLevel.Warning || componentErrorInfo.Level == System.Diagnostics.TraceLevel.Error)
					if (componentErrorInfo.ErrorCode == 0)
						message.AppendLine(componentErrorInfo.Description);
					else
						message.AppendLine(string.Format("{0}, {1}", componentErrorInfo.ErrorCode, componentErrorInfo.Description));
			}
			if (ex != null)
			{
				// Pipeline HRESULT exceptions add only their message; any other exception adds its
				// full ToString text with stack trace.
				if(ex is PipelineComponentHResultException) //the nice and clean exception
					message.AppendLine(ex.Message);
				else
					message.AppendLine(ex.ToString()); //or all nasty and exceptioney
			}
			
			// Returns null, not an empty string, when no entry matched and no exception was given.
			if (message.Length > 0)
				return message.ToString();
			return null;
		}
	}
}

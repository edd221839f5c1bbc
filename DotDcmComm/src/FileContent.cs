using System;
using System.Text;

namespace DotDcmComm
{
	/// <summary>
	/// The FileContent class represents a file part used for
	/// simulating HTML file upload during HTTP request
	/// </summary>
	public class FileContent
	{
		#region Members
		/// <summary>
		/// Name of the field in the simulated upload
		/// read only
		/// </summary>
		private readonly string fieldName_;

		/// <summary>
		/// Name of the file in the simulated upload
		/// read only
		/// </summary>
		private readonly string fileName_;

		/// <summary>
		/// the contentType_ string Constant with text content
		/// picture or binary
		/// read only constant string
		/// </summary>
		private readonly string contentType_;

		/// <summary>
		/// contentText_ text content
		/// read only constant string
		/// </summary>
		private readonly string contentText_;

		/// <summary>
		/// contentBinary_ array in binary format, if the user wants to write binary data
		/// read only constant byte[] data type
		/// </summary>
		private readonly byte[] contentBinary_;
		#endregion

		#region Properties
		/// <summary>
		/// Length of attached data in content
		/// </summary>
		public int ContentLength 
		{ 
			get 
			{
				if(null != contentText_)
				{
					return contentText_.Length;
				}
				else if (null != contentBinary_)
				{
					return contentBinary_.Length;
				}
				else
				{
					return 0;
				}
			} 
		}

		/// <summary>
		/// Name of the "field"/"parameter" in the simulated HTML upload file 
		/// </summary>
		public string FieldName { get { return fieldName_; } }

		/// <summary>
		/// Name of the file in the in the simulated HTML upload file 	
		/// </summary>
		public string FileName { get { return fileName_; } }

		/// <summary>
		/// Type of the content in the in the simulated HTML upload file 	
		/// </summary>
		public string ContentType { get { return contentType_; } }
		#endregion
	
		#region Construction
		/// <summary>
		/// Initializes an instance of FileContent class
		/// Content must be in text format
		/// </summary>
		/// <param name="fieldName">a fieldName string</param>
		/// <param name="fileName">a fileName string</param>
		/// <param name="contentType">a contentType ,might be binary or text</param>
		/// <param name="content">a content data</param>
		public FileContent(string fieldName, string fileName, string contentType, string content)
		{
			fieldName_ = fieldName;
			fileName_ = fileName;
			contentType_ = contentType;
			contentText_ = content;
		}

		/// <summary>
		/// Initializes an instance of FileContent class
		/// </summary>
		/// <param name="fieldName">a fieldName string</param>
		/// <param name="fileName">a fileName string</param>
		/// <param name="contentType">a contentType ,might be binary or text</param>
		/// <param name="content">a content data</param>
		public FileContent(string fieldName, string fileName, string contentType, byte[] content)
		{
			fieldName_ = fieldName;
			fileName_ = fileName;
			contentType_ = contentType;
			// The array is cloned, so later changes by the caller do not alter the part. A null
			// array throws here.
			contentBinary_ = content.Clone() as byte[];
		}
		#endregion

		#region Exported methods
		/// <summary>
		/// Gets the text content
		/// </summary>
		/// <returns>Text content</returns>
		public string GetContentText()
		{
			return contentText_;
		}

		/// <summary>
		/// Gets the binary content
		/// </summary>
		/// <returns>Binary content</returns>
		public byte[] GetContentBinary()
		{
			// Returns the internal array; changes made through it alter what is written.
			return contentBinary_;
		}


		/// <summary>
		/// A readable report about the file content
		/// </summary>
		/// <returns>Report about file content</returns>
		public override string ToString()
		{
			// ContentType, FieldName and FileName must be non-null, or ToString throws.
			StringBuilder rawData = new StringBuilder("FileContent:");
			
			rawData.AppendFormat(" ContentLength: {0}", ContentLength.ToString());
			rawData.AppendFormat(", ContentType: {0}", ContentType.ToString());
			rawData.AppendFormat(", FieldName: {0}", FieldName.ToString());
			rawData.AppendFormat(", FileName: {0}", FileName.ToString());

			return rawData.ToString();
		}

		#endregion
    }
}

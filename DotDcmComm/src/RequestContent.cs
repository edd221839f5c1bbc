using System;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DotDcmComm
{
	/// <summary>
	/// Represents content information both for GET and POST requests
	/// </summary>
	public class RequestContent
	{
		#region Constants
		public const string ContentTypeMultipart = "multipart/form-data";
        public const string ContentTypeTextPlain = "text/plain";
        public const string ContentTypeTextXml = "text/xml";
        public const string ContentTypeOctetStream = "application/octet-stream";

        public const string ContentDisposition = "Content-Disposition:";
        public const string ContentType = "Content-Type:";
        /// <summary>
        /// Multipart lines end in CRLF, and every length computed here counts it as two.
        /// </summary>
        private const string NewLine = "\r\n";
		#endregion

		#region Members
		/// <summary>
		/// List of parameters
		/// </summary>
        private readonly NameValueCollection parameters_;

		/// <summary>
		/// list of attached files
		/// </summary>
		private readonly List<FileContent> files_;

		/// <summary>
		/// the boundary data. Auto geneartion
		/// </summary>
		private string boundary_;


        #endregion

        #region Properties

		/// <summary>
		/// Files collection, read only
		/// </summary>
		public ReadOnlyCollection<FileContent> Files { get { return new ReadOnlyCollection<FileContent>(files_); } }

        /// <summary>
        /// Parameters collection
        /// property can never be NULL value
        /// </summary>
        public NameValueCollection Parameters
        {
            get { return parameters_; }
        }

		/// <summary>
		/// Gets or sets the boudnary for Html request content
		/// </summary>
		public string Boundary
		{
			get { return boundary_; }
			set { boundary_ = value; }
		}



        #endregion

        #region Constructors
		/// <summary>
		/// Initializes an instance of RequestContent class
		/// </summary>
		/// <param name="action">a constant about the operation</param>
        public RequestContent(string action)
        {
            parameters_ = new NameValueCollection();
			files_ = new List<FileContent>();
			// The boundary is the current tick count in hex, for example 0x8D9F... as "8d9f...".
			// Two objects created within the same tick share a boundary.
			boundary_ = CreateBoundary();

			AddParameter(Communicator.ParamAction, action);
        }
		#endregion

		#region Exported methods
		/// <summary>
		/// A generic add parameter function.
		/// </summary>
		/// <param name="name">paramter name</param>
		/// <param name="value">paramter value, string</param>
        public void AddParameter(string name, string value)
        {
            // NameValueCollection merges a repeated name into one entry with comma-joined values,
            // so the name is written once. A value must not be null, because GetContentLength and
            // Write take its Length.
            parameters_.Add(name, value);
        }

		/// <summary>
		/// Creates a boundary string
		/// </summary>
		/// <returns>new boundary</returns>
        private static string CreateBoundary()
        {
            // Hex digits only, so the boundary never needs quoting in the header.
            return DateTime.Now.Ticks.ToString("x");
        }

		/// <summary>
		/// A generic Add File function
		/// form: text type, includes [Content-Disposition and Content-Type]
		/// </summary>
		/// <param name="fieldName">a fieldName string</param>
		/// <param name="fileName">a fileName string</param>
		/// <param name="contentType">a contentType ,might be binary or text</param>
		/// <param name="content">a content data of CHAR type</param>
        public void AddFile(string fieldName, string fileName, string contentType, string content)
        {
            files_.Add(new FileContent(fieldName, fileName, contentType, content));
        }
		
		/// <summary>
		/// A generic Add File function form: binary type
		/// </summary>
		/// <param name="fieldName">a fieldName string</param>
		/// <param name="fileName">a fileName string</param>
		/// <param name="contentType">a contentType ,might be binary or text</param>
		/// <param name="content">a content data of byte type</param>
		public void AddFile(string fieldName, string fileName, string contentType, byte[] content)
		{
			files_.Add(new FileContent(fieldName, fileName, contentType, content));
		}

		/// <summary>
		/// Gets the length (bytes) of entire content.
		/// </summary>
		/// <returns>Content Total length</returns>
        public int GetContentLength()
        {
            int length = 0;

            if (0 < parameters_.Count || 0 < files_.Count)
            {
                // Calculate length for parameters
                foreach (string attr in parameters_)
                {
                    // Example: for boundary "ab" and parameter action=GetDsp, the part is 6 + 42 +
                    // 4 + 6 = 58 bytes. The 6 is "--ab\r\n", the 42 is the disposition line, and
                    // the 4 is the two CRLFs. The end mark "--ab--\r\n" adds 8 more.
                    length += GetBoundaryStart().Length;
                    length += GetContentDisposition4Parameter(attr).Length;
                    length += NewLine.Length * 2;
                    length += parameters_[attr].Length;
                }

                // Calculate length for files
                foreach (FileContent f in files_)
                {
                    length += GetBoundaryStart().Length;
                    length += GetContentDisposition4File(f.FieldName, f.FileName).Length;
                    length += GetContentType4File(f.ContentType).Length;
                    length += NewLine.Length * 2;
                    // Text is counted in chars; this is correct for the ASCII bytes that Write
                    // produces.
                    length += f.ContentLength;
                }

                // Calculate length of boundary end mark
                length += GetBoundaryEnd().Length;
            }

            return length;
        }

		/// <summary>
		/// Get the context type of the the content
		/// </summary>
		/// <returns>the context type of the the content. </returns>
		public string GetContentType()
		{
			// The value ends in CRLF; whoever sets the header receives it with this trailing line
			// break.
			return string.Format("multipart/form-data; boundary={0}"+NewLine, boundary_);
		}

		/// <summary>
		/// Writes content into given stream 
		/// </summary>
		/// <param name="stream">the Stream that is required for writing</param>
		public void Write(Stream stream)
		{
			if (0 < parameters_.Count || 0 < files_.Count)
			{
				// Write parameters
				foreach (string attr in parameters_)
				{
					WriteString2Stream(stream, GetBoundaryStart());
					WriteString2Stream(stream, GetContentDisposition4Parameter(attr));
					WriteString2Stream(stream, NewLine);
					WriteString2Stream(stream, parameters_[attr]);
					WriteString2Stream(stream, NewLine);
				}

				// Write files
				foreach (FileContent f in files_)
				{
					WriteString2Stream(stream, GetBoundaryStart());
					WriteString2Stream(stream, GetContentDisposition4File(f.FieldName, f.FileName));
					WriteString2Stream(stream, GetContentType4File(f.ContentType));
					WriteString2Stream(stream, NewLine);

					// application/octet-stream, or a part built from bytes, is written from the
					// binary array. Any other part writes the text content.
					if (ContentTypeOctetStream.Equals(f.ContentType) || null == f.GetContentText())
					{
						// Binary content
						stream.Write(f.GetContentBinary(), 0, f.ContentLength);
					}
					else
					{
						// Text content
						stream.Write(Encoding.ASCII.GetBytes(f.GetContentText()), 0, f.ContentLength);
					}

					WriteString2Stream(stream, NewLine);

				}

				// Write boundary end mark
				WriteString2Stream(stream, GetBoundaryEnd());
			}
		}

		#endregion

		#region Non exported methods
		/// <summary>
		/// Gets the boundary start mark
		/// </summary>
		public string GetBoundaryStart()
        {
            return string.Format("--{0}" + NewLine, boundary_);
        }


		/// <summary>
		/// Gets the boundary end mark
		/// </summary>
		public string GetBoundaryEnd()
        {
            return string.Format("--{0}--"+NewLine, boundary_);
        }

		/// <summary>
		/// Builds the Content-Disposition line of a form-data parameter
		/// </summary>
		/// <param name="parameterName">the parameter name</param>
		/// <returns>the Content-Disposition line</returns>
        private static string GetContentDisposition4Parameter(string parameterName)
        {
            return string.Format("{0} form-data; name=\"{1}\"" + NewLine, ContentDisposition, parameterName);
        }

		/// <summary>
		/// Builds the Content-Disposition line of a form-data file part,
		/// with the field name and file name in double quotes
		/// </summary>
		/// <param name="parameterName">the field name</param>
		/// <param name="fileName">the file name</param>
		/// <returns>the Content-Disposition line</returns>
        private static string GetContentDisposition4File(string parameterName, string fileName)
        {
            return string.Format("{0} form-data; name=\"{1}\"; filename=\"{2}\"" + NewLine, ContentDisposition, parameterName, fileName);
        }

		/// <summary>
		/// ContentType is ContentType of upload file, not including closure '"' characters
		/// </summary>
		/// <param name="contentType">the content type of the file</param>
		/// <returns>the Content-Type line</returns>
        private static string GetContentType4File(string contentType)
        {
            return string.Format("{0} {1}" + NewLine, ContentType, contentType);
        }

		/// <summary>
		/// Writes string into give stream in ASCII coding
		/// </summary>
		/// <param name="stream">the target stream</param>
		/// <param name="text">string content</param>
        private static void WriteString2Stream(Stream stream, string text)
        {
            // The length uses text.Length, which matches the ASCII byte count because ASCII
            // encoding emits one byte per char.
            stream.Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
        }

		/// <summary>
		/// A readable report about the content.
		/// </summary>
		/// <returns>A readable string report about the content.</returns>
		public override string ToString()
		{
			StringBuilder rawData = new StringBuilder("RequestContent:");

			rawData.AppendFormat(" Boundary: {0}", Boundary.ToString());

			rawData.Append(", Files:");
			foreach (FileContent f in Files)
			{
				rawData.AppendFormat(", {0}", f.ToString());
			}

			// A repeated name shows once, with its comma-joined values.
			foreach (string parameter in Parameters.AllKeys)
			{
				rawData.AppendFormat(", parameter: \"{0}\", value: \"{1}\""
					, parameter, Parameters.Get(parameter));
			}

			return rawData.ToString();
		}
		#endregion
	}
}

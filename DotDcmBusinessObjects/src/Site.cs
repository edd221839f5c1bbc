/*
 * Holds a site's name, host name and owning server id, lets Clone make an independent copy, and
 * turns a site into a small XML fragment through GetSiteXml.
 */
using System;
using System.Text;
using DotDcmBusinessObjects.Enums;

namespace DotDcmBusinessObjects
{
    /// <summary>
    /// Site belonging to a server, matched by ServerID. Zero means no server has been assigned.
    /// </summary>
    public class Site : System.ICloneable
	{
        private string name_;
        private string hostname_;
        private int serverID_;

        /// <summary>
        /// Name and host name start as empty strings rather than null, so a new site writes empty
        /// name and host_name elements in GetSiteXml.
        /// </summary>
        public Site()
        {
            name_ = "";
            hostname_ = "";
            serverID_ = 0;
        }

        public string Name
        {
            get { return name_; }
            set { name_ = value; }
        }

        public string Hostname
        {
            get { return hostname_; }
            set { hostname_ = value; }
        }

        public int ServerID
        {
            get { return serverID_; }
            set { serverID_ = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// The copy shares nothing that can change: the strings are immutable and the id is a
        /// value, so editing one site never alters the other.
        /// </summary>
        public object Clone()
        {
            Site _site = new Site();
            _site.Name = this.name_;
            _site.Hostname = this.hostname_;
            _site.ServerID = this.serverID_;
            return _site;
        }

        #endregion

        /// <summary>
        /// Throws on a null site, unlike GetServerXml. Values are XML-escaped.
        /// </summary>
        public static string GetSiteXml(Site site)
        {
            StringBuilder writer = new StringBuilder();
            writer.AppendLine("<site>");
            writer.AppendLine(string.Format("<name>{0}</name>", System.Security.SecurityElement.Escape(site.Name)));
            // The id is written without escaping because an int's text has no XML special
            // characters; the element order is name, server_id, host_name.
            writer.AppendLine(string.Format("<server_id>{0}</server_id>", site.ServerID.ToString()));
            writer.AppendLine(string.Format("<host_name>{0}</host_name>", System.Security.SecurityElement.Escape(site.Hostname)));
            writer.AppendLine("</site>");
            return writer.ToString();
        }

    }
}

using System.Collections.Generic;
using System.Xml.Serialization;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Config
{
    /// <summary>
    /// Who this weighbridge is: its server, company, branches and site. Kept in InstallationSettings.xml.
    /// </summary>
    public class InstallationSettings
    {
        public string ServerUrl { get; set; }
        public string Company { get; set; }

        /// <summary>
        /// Comma separated titles of this installation's branches.
        /// </summary>
        public string BranchTitles { get; set; }
        public string SiteNumber { get; set; }
        public string ScaleSiteName { get; set; }
        /// <summary>
        /// Starts non-null so the settings can be read when the file has no Legislation element.
        /// </summary>
        public LegislationSettings Legislation { get; set; } = new LegislationSettings();

        /// <summary>
        /// Derived from SiteNumber, so it is not written to the XML.
        /// </summary>
        [XmlIgnore]
        public bool IsValidSiteNumber
        {
            get
            {
                decimal siteNumber;
                // Only a number above zero is valid: "12" passes, while "0", "-3", text, empty or
                // null fail.
                return decimal.TryParse(SiteNumber, out siteNumber) && siteNumber > 0;
            }
        }

        /// <summary>
        /// The branches of BranchTitles, found at sign-in.
        /// </summary>
        [XmlIgnore]
        public List<Branch> MyBranches { get; set; } = new List<Branch>();
    }

    public class LegislationSettings
    {
        /// <summary>
        /// Whether tickets carry a waste flow number.
        /// </summary>
        public bool WasetflowNumber { get; set; }
    }
}

/*
 * Turns a listing response into display strings for a property search result, with the HDB and
 * sale/rent flags deciding which price and area fields are filled. Both constructors end in
 * SetData: one works out the flags from the listing's own type and purpose text, and the other
 * takes them from the caller. The helpers build the title, the street line and the listing-date
 * text, and any field a case does not use is left as an empty string.
 */
using Core.App.Domain;
using Shared.Helper;
using System;
using System.Linq;

namespace Shared.Models.PropertySearch
{
    using Commons = Shared.Helper.Commons;
    public class PropertySearchModel
    {
        public PropertySearchModel()
        {

        }
        /// <summary>
        /// Defaults to a non-HDB sale. PropType containing "HDB" or Ppty_For containing "RENT", in
        /// any letter case, flips the matching flag.
        /// </summary>
        public PropertySearchModel(CreateUpdateReponseListing item)
        {
            var isSell = true;
            var isHDB = false;
            if (!string.IsNullOrEmpty(item.PropType))
            {
                if (item.PropType.ToUpper().Contains("HDB"))
                {
                    isHDB = true;
                }
            }

            if (!string.IsNullOrEmpty(item.Ppty_For))
            {
                if (item.Ppty_For.ToUpper().Contains("RENT"))
                {
                    isSell = false;
                }
            }

            SetData(item, isHDB, isSell);
        }
        public PropertySearchModel(CreateUpdateReponseListing item, bool isHDB, bool isSale)
        {
            SetData(item, isHDB, isSale);
        }
        private void SetData(CreateUpdateReponseListing item, bool isHDB, bool isSale)
        {
            IsHDB = isHDB;
            IsSale = isSale;
            // Item keeps the whole listing alongside the derived strings.
            Item = item;
            ProjectName = GetProjectName(item, isHDB);
            NameStreet = GetStreetName(item, isHDB) ?? "";
            // Missing bedroom or bathroom counts render as "0".
            BedRoom = (item.Bedroom ?? 0).ToString();
            BathRoom = (item.Bathroom ?? 0).ToString();
            ListedOnDate = GetListedOnDate(item.Listing_Date);
            // Formatting through {0} turns a null agent name into an empty string.
            MarketByAgent = string.Format("{0}", item.AgentName);
            PropertyType = item.PropType;
            // These are reset to empty so each branch below fills only the fields it needs.
            FloorOrLandArea = "";
            FloorOrLandRate = "";
            Tenure = "";
            AskingPrice = "";
            CompanyName = item.Company;
            CeaRegNo = item.CEAReg;
            // An HDB sale shows floor area and Flr_psf with no decimals. An HDB rent shows only
            // the asking price and returns, leaving area, rate and tenure empty.
            if (isHDB)
            {
                if (isSale)
                {
                    FloorOrLandArea = string.Format("{0}", (item.Flr_Area ?? 0).ToString("N0", Commons.CultureInfo));
                    FloorOrLandRate = string.Format("${0}", (item.Flr_psf ?? 0).ToString("N0", Commons.CultureInfo));
                }
                else
                {
                    AskingPrice = string.Format("${0}", (item.AskingPrice ?? 0).ToString("N0", Commons.CultureInfo));
                    return;
                }
            }
            else
            {
                double _rate = 0;
                double _area = 0;
                var format = "N0";

                // PropCate is compared case-insensitively against the whole word, and null counts
                // as neither landed nor industrial.
                var isLanded = (item.PropCate ?? "").ToLower().Equals("landed");
                var isIndustrial = (item.PropCate ?? "").ToLower().Equals("industrial");
                // Tenure is shown only for sales of non-industrial property.
                if (isSale && !isIndustrial)
                {
                    Tenure = item.Tenure;
                }
                // Landed listings always use land area and Land_psf, and for rent they also show
                // the asking price.
                if (isLanded)
                {
                    _area = item.Land_Area ?? 0;
                    _rate = item.Land_psf ?? 0;
                    if (!isSale)
                    {
                        AskingPrice = string.Format("${0}", (item.AskingPrice ?? 0).ToString("N0", Commons.CultureInfo));
                    }
                }
                else
                {
                    // Other listings prefer floor area and Flr_psf, and fall back to land values
                    // only when Flr_Area is null.
                    if (item.Flr_Area != null)
                    {
                        _rate = item.Flr_psf ?? 0;
                        _area = item.Flr_Area.Value;
                    }
                    else
                    {
                        _rate = item.Land_psf ?? 0;
                        _area = item.Land_Area ?? 0;
                    }
                }

                // Rent rates keep two decimals and sale rates none, while area is always whole. A
                // non-landed rent with Flr_Area 850 and Flr_psf 4.256 shows "850" and "$4.26".
                if (!isSale)
                {
                    format = "N2";
                }

                FloorOrLandArea = string.Format("{0}", _area.ToString("N0", Commons.CultureInfo));
                FloorOrLandRate = string.Format("${0}", _rate.ToString(format, Commons.CultureInfo));
            }
        }
        public CreateUpdateReponseListing Item { get; set; }
        public string ProjectName { get; set; }
        public string NameStreet { get; set; }

        public string BedRoom { get; set; }
        public string BathRoom { get; set; }
        public string PropertyType { get; set; }
        public string ListedOnDate { get; set; }
        public string MarketByAgent { get; set; }
        public bool IsHDB
        {
            get;
            set;
        }
        public bool IsSale
        {
            get;
            set;
        }
        public string AskingPrice { get; set; }
        public string FloorOrLandArea { get; set; }
        public string FloorOrLandRate { get; set; }
        public string Tenure { get; set; }
        public string CompanyName { get; set; }
        public string CeaRegNo { get; set; }

        /// <summary>
        /// The title is the project name, or the street when the project name is empty, followed by
        /// "(D&lt;district&gt;)" when a district is set. No project, street "Main St" and district
        /// "10" give "Main St (D10)", and with no district a trailing space remains. HDB listings
        /// replace all of this with "HDB - " and the estate.
        /// </summary>
        private string GetProjectName(CreateUpdateReponseListing item, bool isHDB)
        {
            var _projectName = (string.IsNullOrEmpty(item.Proj_Name) ? item.St_Name : item.Proj_Name);
            _projectName = _projectName + " " + (string.IsNullOrEmpty(item.District) ? "" : string.Format("(D{0})", item.District));

            if (isHDB)
            {
                _projectName = string.Format("HDB - {0}", item.HDB_Estate);
            }
            return _projectName;
        }
        /// <summary>
        /// For non-HDB listings the street is shown only when a project name exists, since
        /// otherwise GetProjectName already used the street as the title. HDB listings show the
        /// block number, or the house number when the block is blank, then two spaces and the
        /// street.
        /// </summary>
        private string GetStreetName(CreateUpdateReponseListing item, bool isHDB)
        {
            var _streetName = string.IsNullOrEmpty(item.Proj_Name) ? "" : string.Format("{0}", item.St_Name);
            if (isHDB)
            {
                _streetName = string.Format("{0}  {1}", string.IsNullOrWhiteSpace(item.BlockNo) ? item.Hse_Num : item.BlockNo, item.St_Name);
            }
            return _streetName;
        }
        /// <summary>
        /// Gives "Listed on", the day and abbreviated month under the current culture, a comma and
        /// the year. A null date gives an empty string.
        /// </summary>
        private string GetListedOnDate(DateTime? listingDate)
        {
            var val = "Listed on {0}";
            if (listingDate != null)
            {
                val = string.Format(val, listingDate.Value.ToString("dd MMM"));
                return string.Format("{0}, {1}", val, listingDate.Value.Year);
            }
            return "";
        }
    }
}

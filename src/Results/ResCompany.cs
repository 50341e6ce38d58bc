using System;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// ResCompany
    /// </summary>
    public class ResCompany : ResBase
    {
        /// <summary>
        /// ShortName
        /// </summary>
        public string ShortName { get; set; }
        /// <summary>
        /// ExtName
        /// </summary>
        public string ExtName { get; set; }
        /// <summary>
        /// ShopName
        /// </summary>
        public string ShopName { get; set; }
        /// <summary>
        /// Industry
        /// </summary>
        public int Industry1 { get; set; }
        /// <summary>
        /// Industry
        /// </summary>
        public int Industry2 { get; set; }
        /// <summary>
        /// Direction
        /// </summary>
        public int Direction { get; set; }
        /// <summary>
        /// MainProduct
        /// </summary>
        public string MainProduct { get; set; }
        /// <summary>
        /// MainBrand
        /// </summary>
        public string MainBrand { get; set; }
        /// <summary>
        /// BulidTime
        /// </summary>
        public DateTime BulidTime { get; set; }
        /// <summary>
        /// EnterpriseType
        /// </summary>
        public string EnterpriseType { get; set; }
        /// <summary>
        /// BusinessMode
        /// </summary>
        public string BusinessMode { get; set; }
        /// <summary>
        /// Introducer
        /// </summary>
        public string Introducer { get; set; }
        /// <summary>
        /// ContrastDomain
        /// </summary>
        public string ContrastDomain { get; set; }
        /// <summary>
        /// Brief
        /// </summary>
        public string Brief { get; set; }
        /// <summary>
        /// BusinessBrief
        /// </summary>
        public string BusinessBrief { get; set; }
        /// <summary>
        /// LegalPerson
        /// </summary>
        public string LegalPerson { get; set; }
        /// <summary>
        /// LegalPersonSex
        /// </summary>
        public int LegalPersonSex { get; set; }
        /// <summary>
        /// EmployeeNum
        /// </summary>
        public int EmployeeNum { get; set; }
        /// <summary>
        /// CompanyAssets
        /// </summary>
        public int CompanyAssets { get; set; }
        /// <summary>
        /// BusinessVolume
        /// </summary>
        public int BusinessVolume { get; set; }
        /// <summary>
        /// BankName
        /// </summary>
        public string BankName { get; set; }
        /// <summary>
        /// BankID
        /// </summary>
        public string BankID { get; set; }
        /// <summary>
        /// BusinessLicenseImg
        /// </summary>
        public string BusinessLicenseImg { get; set; }
        /// <summary>
        /// BusinessLicense
        /// </summary>
        public string BusinessLicense { get; set; }
        /// <summary>
        /// ContactName
        /// </summary>
        public string ContactName { get; set; }
        /// <summary>
        /// ContactCardID
        /// </summary>
        public string ContactCardID { get; set; }
        /// <summary>
        /// ContactSex
        /// </summary>
        public int ContactSex { get; set; }
        /// <summary>
        /// ContactBirthDay
        /// </summary>
        public DateTime ContactBirthDay { get; set; }
        /// <summary>
        /// ContactStudy
        /// </summary>
        public int ContactStudy { get; set; }
        /// <summary>
        /// ContactDept
        /// </summary>
        public string ContactDept { get; set; }
        /// <summary>
        /// Position
        /// </summary>
        public string Position { get; set; }
        /// <summary>
        /// ContactMobile
        /// </summary>
        public string ContactMobile { get; set; }
        /// <summary>
        /// Phone1
        /// </summary>
        public string Phone1 { get; set; }
        /// <summary>
        /// Phone2
        /// </summary>
        public string Phone2 { get; set; }
        /// <summary>
        /// Phone3
        /// </summary>
        public string Phone3 { get; set; }
        /// <summary>
        /// Phone4
        /// </summary>
        public string Phone4 { get; set; }
        /// <summary>
        /// Fax
        /// </summary>
        public string Fax { get; set; }
        /// <summary>
        /// QQ
        /// </summary>
        public string QQ { get; set; }
        /// <summary>
        /// OtherPhone
        /// </summary>
        public string OtherPhone { get; set; }
        /// <summary>
        /// MSN
        /// </summary>
        public string MSN { get; set; }
        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Street
        /// </summary>
        public string Street { get; set; }
        /// <summary>
        /// ProvinceId
        /// </summary>
        public int ProvinceId { get; set; }
        /// <summary>
        /// CityId
        /// </summary>
        public int CityId { get; set; }
        /// <summary>
        /// DistrictId
        /// </summary>
        public int DistrictId { get; set; }
        /// <summary>
        /// ZipCode
        /// </summary>
        public string ZipCode { get; set; }
        /// <summary>
        /// RegUserName
        /// </summary>
        public string RegUserName { get; set; }
        /// <summary>
        /// RegUserPwd
        /// </summary>
        public string RegUserPwd { get; set; }
    }
}

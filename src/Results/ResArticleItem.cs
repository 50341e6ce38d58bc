/*
 * Holds one product posting as listed by the server, and the paged list reply that carries such
 * postings. ResArticleItems derives from ResBase, so the list arrives together with code, message
 * and data. Json.NET fills each ResArticleItem from the keys that match its properties. Keys
 * missing from the reply leave the defaults: 0 for ints, null for strings, Guid.Empty and
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// Unlike ResArticle, this class uses Pascal case and spells two names differently, ExpiresDate
    /// and ProductNum, where ResArticle has expiredate and num. Json.NET ignores case when matching
    /// names but not spelling, so each class reads only its own set of keys.
    /// </summary>
    public class ResArticleItem
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// U_Id
        /// </summary>
        public Guid U_Id { get; set; }
        /// <summary>
        /// Subject
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Keywords
        /// </summary>
        public string Keywords { get; set; }
        /// <summary>
        /// Type
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// ExpiresDate
        /// </summary>
        public int ExpiresDate { get; set; }
        /// <summary>
        /// ProductName
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Spec
        /// </summary>
        public string Spec { get; set; }
        /// <summary>
        /// Pack
        /// </summary>
        public string Pack { get; set; }
        /// <summary>
        /// Price
        /// </summary>
        public string Price { get; set; }
        /// <summary>
        /// ProductNum
        /// </summary>
        public int ProductNum { get; set; }
        /// <summary>
        /// Unit
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// Address
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Industry1
        /// </summary>
        public int Industry1 { get; set; }
        /// <summary>
        /// Industry2
        /// </summary>
        public int Industry2 { get; set; }
        /// <summary>
        /// Img
        /// </summary>
        public string Img { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// ModifyDate
        /// </summary>
        public DateTime ModifyDate { get; set; }
        /// <summary>
        /// LastSendDate
        /// </summary>
        public DateTime LastSendDate { get; set; }
    }

    /// <summary>
    /// Total is its own number from the reply and is not tied to List.Count here; List stays null
    /// when the reply has no list.
    /// </summary>
    public class ResArticleItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResArticleItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}

/*
 * Builds web links to documents and decides whether a document is its newest version. One
 * constructor keeps a single Document for GetUrlLink, and the other keeps a list for GetUrlLinks.
 * Each link joins three parts: a base address chosen from the configured API environment, a
 * caller-supplied guid, and a path picked by the display and open types. IsNewestVersion counts
 * the previous versions whose revision date is not later than the document's own and compares that
 * count with the total.
 */
using EvveDor.Mobile.Models.Documents;
using static EvveDor.Mobile.Models.Settings;
using System;
using System.Collections.Generic;
using System.Linq;


namespace EvveDor.Mobile.Helpers
{
    public class DocumentVersionHelper
    {
        /// <summary>
        /// Set only by the single-document constructor. Otherwise it is null, and GetUrlLink
        /// returns an empty string.
        /// </summary>
        Document Document { get; set; }

        /// <summary>
        /// Set only by the list constructor. GetUrlLinks iterates this list, so that constructor
        /// must have been used first.
        /// </summary>
        List<Document> Documents { get; set; }
        public DocumentVersionHelper(Document document)
        {
            Document = document;
        }

        public DocumentVersionHelper(List<Document> documents)
        {
            Documents = documents;
        }

        /// <summary>
        /// Orders nullable dates with null as the earliest. Both null give 0, only A null gives -1,
        /// and only B null gives 1; otherwise DateTime.Compare decides.
        /// </summary>
        int CompareRevisionDate(DateTime? A, DateTime? B)
        {
            if (A == null && B == null)
            {
                return 0;
            }
            else
            if (A == null)
            {
                return -1;
            }
            else
              if (!B.HasValue)
            {
                return 1;
            }

            return DateTime.Compare(A.Value, B.Value);

        }

        /// <summary>
        /// Maps MyEnvironment.Environment, the configured API base address, to the base address of
        /// the matching web site. Every listed result ends with a slash, which the link format
        /// relies on. Any value not listed yields an empty string, so the link then starts directly
        /// with the guid.
        /// </summary>
        string GetApplicationEnvironment()
        {
            switch (MyEnvironment.Environment)
            {
                //DEV
                case "http://api-dev.example/api/v1/":
                    return "https://web-dev.example/site/";
                case "https://api-dev.example/Api/v2/":
                    return "https://web-dev.example/site2/";

                //Staging
                case "https://api.staging1.example/v1/":
                    return "https://manage.staging1.example/";
                case "https://api.staging1.example/v2/":
                    return "https://chem.staging1.example/9/";


                //REG
                case "https://api.reg.example/v1/":
                    return "https://manage.staging2.example/";
                case "https://api.reg.example/v2/":
                    return "https://chem.reg.example/9/";


                //Prod Unity
                case "https://api.prod.example/v1/":
                    return "https://manage.prod.example/";
                case "https://api.prod.example/v2/":
                    return "https://chem.prod.example/9/";


                //SelfHost Dev
                case "@@dev|https://api-dev.example/Site/company/":
                    return "https://web-dev.example/site/";
                case "@@dev|https://api-dev.example/Site2/company/":
                    return "https://web-dev.example/site2/";


                //SelfHost Staging
                case "@@staging1|https://manage.staging1.example/company/":
                    return "https://manage.staging1.example/";
                case "@@staging1|https://chem.staging1.example/9/company/":
                    return "https://chem.staging1.example/9/";



                //SelfHost REG
                case "@@stagng2|https://manage.staging2.example/company/":
                    return "https://manage.staging2.example/";
                case "@@stagng2|https://chem.staging2.example/company/":
                    return "https://chem.reg.example/9/";


                //SaaS
                case "https://manage.prod.example/company/":
                    return "https://manage.prod.example/";


                //SaaS Prod
                case "https://chem.prod.example/9/":
                    return "https://chem.prod.example/9/";

                default:
                    return "";
            }
        }
        /// <summary>
        /// UniqueVersion points at this exact document: pdf/ plus library_id for PDF, otherwise
        /// ebinder/ plus document_id. Any other display type points at the product's latest version
        /// through product_id. For example, guid g with UniqueVersion, PDF and library_id 42 gives
        /// the base address followed by g/pdf/42.
        /// </summary>
        public string GetUrlLink(string guid, ProductSummaryUrlDisplayType productSummaryUrlDisplayType, ProductSummaryUrlOpenType productSummaryUrlOpenType)
        {
            if (Document != null)
            {
                string docType;

                if (productSummaryUrlDisplayType == ProductSummaryUrlDisplayType.UniqueVersion)
                {
                    if(productSummaryUrlOpenType== ProductSummaryUrlOpenType.PDF)
                        docType = "pdf/" + Document.library_id;
                    else
                        docType = "ebinder/" + Document.document_id.ToString();
                }
                else
                {
                    if (productSummaryUrlOpenType == ProductSummaryUrlOpenType.PDF)
                        docType = "ebinder/pdf/?productID=" + Document.product_id.ToString();
                    else
                        docType = "ebinder/latest-version/" + Document.product_id.ToString();

                }

                string environment = GetApplicationEnvironment();
                var link = string.Format("{0}{1}/{2}", environment, guid, docType);

                return link;
            }
            else
            {

                return "";
            }
        }

        /// <summary>
        /// Applies GetUrlLink's path rules to each non-null document in Documents and joins the
        /// results, each followed by a newline, a space and another newline. An empty list gives an
        /// empty string.
        /// </summary>
        public string GetUrlLinks(string guid, ProductSummaryUrlDisplayType productSummaryUrlDisplayType, ProductSummaryUrlOpenType productSummaryUrlOpenType)
        {
            string documentLinks = "";
            foreach(Document document in Documents)
            {
                if (document != null)
                {
                    string docType;

                    if (productSummaryUrlDisplayType == ProductSummaryUrlDisplayType.UniqueVersion)
                    {
                        if (productSummaryUrlOpenType == ProductSummaryUrlOpenType.PDF)
                            docType = "pdf/" + document.library_id;
                        else
                            docType = "ebinder/" + document.document_id.ToString();
                    }
                    else
                    {
                        if (productSummaryUrlOpenType == ProductSummaryUrlOpenType.PDF)
                            docType = "ebinder/pdf/?productID=" + document.product_id.ToString();
                        else
                            docType = "ebinder/latest-version/" + document.product_id.ToString();

                    }


                    string environment = GetApplicationEnvironment();

                    var link = string.Format("{0}{1}/{2}", environment, guid, docType);
                    link += "\n \n";

                    documentLinks += link;
                }

            }  
            return documentLinks;
            
        }


        /// <summary>
        /// A document counts as newest when every previous version is dated on or before it, so
        /// that PreviousVersions returns the full count. A null previous_versions gives false, and
        /// an empty list gives true because both counts are 0. An undated previous version counts
        /// as older, while an undated document is newest only if all its previous versions are
        /// undated too.
        /// </summary>
        public bool IsNewestVersion(Document document)
        {
            return document != null && document.previous_versions != null && document.previous_versions.Count() == PreviousVersions(document);
        }
        int PreviousVersions(Document document)
        {
            List<PreviousVersionListing> PreviousVersionsListing = new List<PreviousVersionListing>();
            if (document != null && document.previous_versions != null)
            {
                foreach (PreviousVersionListing foreachVersion in document.previous_versions)
                {
                    if (CompareRevisionDate(document.revision_date, foreachVersion.revision_date) >= 0)
                    {
                        PreviousVersionsListing.Add(foreachVersion);
                    }
                }
            }
            return PreviousVersionsListing.Count;

        }

    }
}

/*
 * Decides whether a document shows the banned marker and, in the second method, which message goes
 * with it. The inputs are the document's banned and has_banned_ingredient flags, its
 * banned_document_source_id, and two flags on the current user. Both methods test in the same
 * order: for users with DocumentWasAutoBanned, a Settings source first, then CanRemoveBannedFlag,
 * then a ProductSummary source on a banned document; other users skip the Settings test. Neither
 * method touches shared state.
 */
using System;
using EvveDor.Mobile.Interfaces;

using EvveDor.Mobile.Models.Documents;

using EvveDor.Mobile.Models.Users;

namespace EvveDor.Mobile.Helpers

{

    public class BannedDocumentSourceHelper



    {
        /// <summary>
        /// Returns false when neither flag is set. Example: banned true with a ProductSummary
        /// source gives true for any user; an ingredient-only document with a Settings source gives
        /// true only for an auto-banned user.
        /// </summary>
        public static bool SetBannedIcon(Document document, User currentUser)
        {
            bool result = false;

            if (document.banned || document.has_banned_ingredient)
            {
                if (currentUser.DocumentWasAutoBanned)
                {
                    if (document.banned || document.has_banned_ingredient)
                    {
                        if (document.banned_document_source_id == Document.BannedDocumentSourceID.Settings)
                        {
                            return true;
                        }
                    }
                    if (currentUser.CanRemoveBannedFlag && !document.banned)
                    {
                        result = false;
                    }
                    else if (document.banned_document_source_id == Document.BannedDocumentSourceID.ProductSummary && document.banned)
                    {
                        result = true;
                    }
                }
                else
                {
                    if (!document.banned && document.has_banned_ingredient)
                    {
                        result = false;
                    }
                    else if (document.banned_document_source_id == Document.BannedDocumentSourceID.ProductSummary && document.banned)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }


        public static Tuple<bool, string> SetBannedIconAndText(Document document, int count, User currentUser)

        {
            var result = new Tuple<bool, string>(false, string.Empty);

            // A None source therefore never yields a marker, which matches what SetBannedIcon
            // returns for that source.
            if ((!document.banned && !document.has_banned_ingredient) || document.banned_document_source_id == Document.BannedDocumentSourceID.None)
            {
                return result;
            }

            if (currentUser.DocumentWasAutoBanned)
            {
                if (document.banned || document.has_banned_ingredient)
                {
                    if (document.banned_document_source_id == Document.BannedDocumentSourceID.Settings)
                    {
                        // [n] is replaced with count, e.g. count 2 gives "This product contains 2
                        // ingredient(s) ...". This result is kept, because the ProductSummary
                        // branch below can't match a Settings source.
                        result = Tuple.Create<bool, string>(true, "This product contains [n] ingredient(s) that are banned by your company. ".Replace("[n]", count.ToString()));

                    }
                }
                // Returns whatever has been set so far, which may be the Settings message above.
                if (currentUser.CanRemoveBannedFlag && !document.banned)
                {
                    return result;
                }
                else if (document.banned_document_source_id == Document.BannedDocumentSourceID.ProductSummary && document.banned)
                {
                    result = Tuple.Create<bool, string>(true, "This product is in your company’s list of banned chemicals.");
                }
            }
            else
            {
                // Ingredient-only documents get no marker for users who were not auto-banned,
                // whatever the source.
                if (!document.banned && document.has_banned_ingredient)
                {
                    return result;
                }
                else if (document.banned_document_source_id == Document.BannedDocumentSourceID.ProductSummary && document.banned)
                {
                    result = Tuple.Create<bool, string>(true, "This product is in your company’s list of banned chemicals.");
                }
            }
            return result;

        }


    }
}

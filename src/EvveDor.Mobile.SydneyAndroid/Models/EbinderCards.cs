/*
 * Card state for the document binder screen, stored in the activity's CardData dictionary keyed by
 * document ID. An instance built with an activity acts as a manager over that dictionary.
 * Instances built with the parameterless constructor are the stored entries, each carrying a
 * document and its selected and saved flags. Methods add or refresh entries, set selection, and
 * count or list the selected cards.
 */
#region using

using System.Collections.Generic;
using System.Linq;

using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.SydneyAndroid.Activities;
using EvveDor.Mobile.SydneyAndroid.ViewHolder;

#endregion

namespace EvveDor.Mobile.SydneyAndroid.Models
{
    public class EbinderCards
    {
        #region properties

        public bool DocumentSaved { get; set; }
        public Document Document { get; set; }
        public EbinderCardViewHolder Holder { get; set; }
        /// <summary>
        /// Only set by the activity constructor; stored entries have no context, so call the
        /// manager methods only on an instance built with an activity.
        /// </summary>
        private BaseActivity MyContext { get; set; }
        public int Position { get; set; }
        public bool Selected { get; set; }

        #endregion

        #region constructor window

        public EbinderCards()
        {
        }

        public EbinderCards(BaseActivity context)
        {
            MyContext = context;
        }

        #endregion

        #region public

        public void Add(EbinderCards cardData)
        {
            // Replaces any existing entry for the same document ID, so the newest card object
            // wins, flags included.
            if (!MyContext.CardData.ContainsKey(cardData.Document.document_id))
                MyContext.CardData.Add(cardData.Document.document_id, cardData);
            else
            {
                _ = MyContext.CardData.Remove(cardData.Document.document_id);
                MyContext.CardData.Add(cardData.Document.document_id, cardData);
            }
        }

        public void Add(List<Document> documents)
        {
            foreach (var document in documents)
            {
                // Unlike the single-card overload, existing entries stay as they are, so their
                // selection and saved flags survive a list refresh.
                if (!MyContext.CardData.ContainsKey(document.document_id))
                {
                    var cardData = new EbinderCards { Document = document };
                    MyContext.CardData.Add(document.document_id, cardData);
                }
            }
        }

        public void DeSelectAll()
        {
            // Clearing is skipped only when the activity is both downloading and removing
            // documents at once.
            if (!MyContext.downloadingDocuments || !MyContext.removingDocuments)
            {
                foreach (var data in MyContext.CardData)
                    data.Value.Selected = false;
            }
        }

        public int GetSelectedCount()
        {
            return MyContext.CardData.Where(x => x.Value.Selected).ToList().Count;
        }

        public Document GetSelectedDocument(int documentId)
        {
            return MyContext.CardData.Where(x => x.Value.Selected && x.Value.Document.document_id == documentId).FirstOrDefault().Value.Document;
        }

        public List<Document> GetSelectedDocuments()
        {
            // The result follows dictionary enumeration order, not the screen's document order.
            return MyContext.CardData.Where(x => x.Value.Selected).Select(x => x.Value).ToList().Select(x => x.Document).ToList();
        }

        public int GetDeselectedCount()
        {
            return MyContext.CardData.Where(x => !x.Value.Selected).ToList().Count;
        }

        public bool IsToDeviceSaved(int docId)
        {
            _ = MyContext.CardData.TryGetValue(docId, out var cardData);
            return cardData.DocumentSaved;
        }

        public void UpdateCardDocument(Document document)
        {
            if (MyContext.CardData.ContainsKey(document.document_id))
            {
                _ = MyContext.CardData.TryGetValue(document.document_id, out var data);
                // Keeps the existing entry's Selected and DocumentSaved flags and only swaps its
                // document.
                data.Document = document;
                MyContext.CardData[data.Document.document_id] = data;
            }
            else
            {
                var cardData = new EbinderCards { Document = document };
                MyContext.CardData.Add(document.document_id, cardData);
            }
        }

        public void MarkCardSelected(Document document, bool saved, bool selected)
        {
            if (MyContext.CardData.ContainsKey(document.document_id))
            {
                _ = MyContext.CardData.TryGetValue(document.document_id, out var data);
                data.Selected = selected;
                data.DocumentSaved = saved;
                data.Document = document;
                MyContext.CardData[data.Document.document_id] = data;
            }
            else
            {
                // A document not yet tracked gets a new entry with the given flags.
                var cardData = new EbinderCards { Selected = selected, DocumentSaved = saved, Document = document };
                MyContext.CardData.Add(document.document_id, cardData);
            }
        }

        #endregion
    }
}

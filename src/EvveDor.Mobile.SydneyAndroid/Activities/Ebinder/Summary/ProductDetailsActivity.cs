/*
 * Shows a read-only list of a product's fields, built from a document passed as JSON in the
 * intent. OnCreate reads the caller kind and the document, and sets the title to the product name.
 * It then gives the adapter the label-and-value rows that GetRows builds.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Models.Documents;
using EvveDor.Mobile.SydneyAndroid.Adapters.Ebinder.Summary;
using EvveDor.Mobile.SydneyAndroid.Models;
using Newtonsoft.Json;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary
{
    /// <summary>
    /// The details of a product shown in the product picker (ProductsActivity), from the document passed as JSON.
    /// </summary>
    [Activity(Label = "Product Details", Theme = "@style/CustomActionBarTheme")]
    public class ProductDetailsActivity : BaseActivity
    {
        public enum Caller
        {
            SearchAdapter,
            OwnerAdapter
        }

        /// <summary>
        /// This is cast from the int extra. An absent extra gives SearchAdapter, the enum's first
        /// value.
        /// </summary>
        public Caller ActivityCaller { get; private set; }
        public Document DocumentDetail { get; private set; }

        private ListView DetailsList { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            SetContentView(Resource.Layout.product_details);

            ActivityCaller = (Caller)Intent.GetIntExtra("ActivityCaller", 0);
            // A missing extra is parsed as "{}", and a JSON null yields a new Document, so
            // DocumentDetail is never null after this line.
            DocumentDetail = JsonConvert.DeserializeObject<Document>(Intent.GetStringExtra("DocumentDetail") ?? "{}") ?? new Document();
            // An empty or null product name falls back to the default title.
            Title = string.IsNullOrEmpty(DocumentDetail.product_name) ? "Product Details" : DocumentDetail.product_name;

            DetailsList = FindViewById<ListView>(Resource.Id.productDetailsList);
            DetailsList.Adapter = new ProductDetailsAdapter(this, GetRows(DocumentDetail));
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item closes the screen, not only Up, and the base call still runs
            // afterwards.
            Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Builds one row per field in display order. Null values pass through as they are. The
        /// revision date and regulatory format are formatted first, and a missing format shows as
        /// an empty string.
        /// </summary>
        private static IList<CellDataItem> GetRows(Document document)
        {
            return new List<CellDataItem>
            {
                new CellDataItem("Product Name", document.product_name),
                new CellDataItem("Manufacturer", document.manufacturer_alias),
                new CellDataItem("Manufacturer Group", document.manufacturer_name),
                new CellDataItem("Supplier", document.supplier_name),
                new CellDataItem("CAS #", document.cas),
                new CellDataItem("Product Code", document.product_code),
                new CellDataItem("UPC Code", document.upc_code),
                new CellDataItem("Synonyms", document.synonyms),
                new CellDataItem("Revision Date", document.revision_date?.ToShortDateString()),
                new CellDataItem("Language", document.language),
                new CellDataItem("Regulatory Format", document.regulatory_format != null ? new RegulatoryFormatHelper().SetRegualtoryFormat(document.regulatory_format) : string.Empty)
            };
        }
    }
}

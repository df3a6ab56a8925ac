/*
 * Maps a LabelSize to its label-printing choices: the font sizes offered for data fields, the
 * default font size, and how many labels and columns the sheet diagram draws. Each method switches
 * over Avery sizes, and any size without a case falls to a default: an empty font list, 8 pt, or 0
 * for the diagram counts.
 */
namespace EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs
{
	using EvveDor.Mobile.Interfaces.Documents.Labels;
	using System.Collections.Generic;

	public class PrintOptionsHelper
	{
		private const string SixPt = "6 pt";
		private const string EightPt = "8 pt";
		private const string NinePt = "9 pt";
		private const string TenPt = "10 pt";
		private const string TwelvePt = "12 pt";
		private const string FourteenPt = "14 pt";
		private const string SixteenPt = "16 pt";
		private const string EighteenPt = "18 pt";
		private const string TwentyTwoPt = "22 pt";

		/// <summary>
		/// Builds a new list on each call, ordered smallest to largest, so a caller can change it
		/// without affecting later calls. Smaller labels start lower: Avery6871 offers 6 to 14 pt,
		/// Avery5163 adds 16 pt, Avery5168 adds 18 pt, and Avery6579 and Avery5165 drop 6 pt and
		/// run 8 to 22 pt.
		/// </summary>
		public IList<string> GetDataFieldFontSize(LabelSize size)
		{
			var sizeList = new List<string>();

			switch (size)
			{
				case LabelSize.Avery6871:
				{
					return new List<string>
					{
						SixPt, EightPt, NinePt, TenPt, TwelvePt, FourteenPt
					};
				}
				case LabelSize.Avery5163:
				{
					return new List<string>
					{
						SixPt, EightPt, NinePt, TenPt, TwelvePt, FourteenPt, SixteenPt
					};
				}
				case LabelSize.Avery5168:
				{
					return new List<string>
					{
						SixPt, EightPt, NinePt, TenPt, TwelvePt, FourteenPt, SixteenPt, EighteenPt,
					};
				}
				case LabelSize.Avery6579:
				{
					return new List<string>
					{
						EightPt, NinePt, TenPt, TwelvePt, FourteenPt, SixteenPt, EighteenPt, TwentyTwoPt
					};
				}
				case LabelSize.Avery5165:
				{
					return new List<string>
					{
						EightPt, NinePt, TenPt, TwelvePt, FourteenPt, SixteenPt, EighteenPt, TwentyTwoPt
					};
				}
				// Any size without a case, Avery5165 excepted, gets this empty list, so a picker
				// built from it has nothing to offer.
				default:
				{
					return sizeList;
				}
			}
		}

		/// <summary>
		/// For each listed size the default is one of the sizes GetDataFieldFontSize offers for
		/// that label: 6, 8, 10, 12 and 12 pt. An unlisted size still gets 8 pt even though its
		/// font list is empty.
		/// </summary>
		public string GetDefaultFontSize(LabelSize size)
		{
			switch (size)
			{
				case LabelSize.Avery6871:
				{
					return SixPt;
				}
				case LabelSize.Avery5163:
				{
					return EightPt;
				}
				case LabelSize.Avery5168:
				{
					return TenPt;
				}
				case LabelSize.Avery6579:
				{
					return TwelvePt;
				}
				case LabelSize.Avery5165:
				{
					return TwelvePt;
				}
				default:
				{
					return EightPt;
				}
			}
		}

		/// <summary>
		/// Avery5165 has no case here, so it returns 0 like any unlisted size, even though it has a
		/// font list.
		/// </summary>
		public int GetDiagramColumnCount(LabelSize size)
		{
			// Full pages return 0
			switch (size)
			{
				case LabelSize.Avery6871:
				{
					return 3;
				}
				case LabelSize.Avery5163:
				{
					return 2;
				}
				case LabelSize.Avery5168:
				{
					return 2;
				}
				case LabelSize.Avery6579:
				{
					return 1;
				}
				default:
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Read with GetDiagramColumnCount, the counts 18, 10, 4 and 2 over 3, 2, 2 and 1 columns
		/// give grids of 6, 5, 2 and 2 rows. Any size returning 0 here also returns 0 columns.
		/// </summary>
		public int GetDiagramCount(LabelSize size)
		{
			// Full pages return 0
			switch (size)
			{
				case LabelSize.Avery6871:
				{
					return 18;
				}
				case LabelSize.Avery5163:
				{
					return 10;
				}
				case LabelSize.Avery5168:
				{
					return 4;
				}
				case LabelSize.Avery6579:
				{
					return 2;
				}
				default:
				{
					return 0;
				}
			}
		}
	}
}

/*
 * Draws three pages of a life-insurance report with iTextSharp. HyousiPdf paints the cover,
 * IrohaPdf paints a page explaining three basic policy types with diagrams, and ItiranPdf builds a
 * table that lists every policy. The first two write onto the writer's DirectContent at absolute
 * coordinates. Each y is given as pageSize.Height minus an offset from the top edge, and neither
 * method starts a page of its own, so they draw on whichever page is current. ItiranPdf instead
 * adds a flowing table through doc.Add, so iText can break it across pages. All three read report
 * data from MyDoc and fonts from MyFont.
 */
using System.Windows.Forms;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Rectangle = iTextSharp.text.Rectangle;
using Font = iTextSharp.text.Font;

namespace VisualSeiho2
{
	/// <summary>
	/// Has no fields. Each public method takes the Document and its PdfWriter and renders one
	/// page's content from them.
	/// </summary>
	class PDF_A
	{
		/// <summary>
		/// Paints the cover: the client name near the top, the creation date, the agency block near
		/// the bottom, a rule and two note lines, a two-row title block, and a shaded panel with
		/// three gradient bars. Every position is a raw offset from the page edges; none of them
		/// passes through NewF.
		/// </summary>
		public  void	HyousiPdf(Document doc, PdfWriter pw)
		{
			Rectangle	pageSize;
			//フォント準備
			Font	gothic;
			Chunk   ck1;
			Phrase  ph1;
			PdfPCell	c1;
			PdfPTable	table;
			PdfContentByte  pdfcontent;

			pageSize = doc.PageSize;
			// A new Font built on the MyFont.Gothic base font, so the size, style and colour
			// changes below apply only to this local object.
			gothic = new Font(MyFont.Gothic);
			//pdfcontent初期化
			pdfcontent = pw.DirectContent;
			// This stroke colour is still in effect when the rule above the notes is stroked
			// later.
			pdfcontent.SetColorStroke(new BaseColor(Color.Black));
			//表紙
			//お客様名　表紙右上
			table = new PdfPTable(1);
			// WriteSelectedRows places the table at absolute coordinates and uses TotalWidth to
			// size its column. WidthPercentage only matters when a table is added to the document
			// flow.
			table.TotalWidth = pageSize.Width;
			table.WidthPercentage = 100;
			gothic.Size = 24;
			string	Stmp;
			Stmp = string.Format("{0}　様", MyDoc.MakeLepo.CliName);
			ck1 = new Chunk(Stmp, gothic);
			// The underline is 1 point thick and sits 2 points below the baseline.
			ck1.SetUnderline(1f, -2f);
			ph1 = new Phrase(ck1);
			c1 = new PdfPCell(ph1);
			c1.Border = 0;
			c1.Padding = 0;
			table.AddCell(c1);
			// Rows 0 to -1 selects all rows. The table's top-left corner goes 69.12 points from
			// the left and 119.5 points below the top, e.g. y = 722.5 on an 842-point-tall page.
			table.WriteSelectedRows(0, -1, 69.12f, pageSize.Height - 119.5f, pdfcontent);
			// The single lines below use raw text operators, which must sit between BeginText and
			// EndText. All path drawing happens after EndText.
			pdfcontent.BeginText();
			pdfcontent.SetFontAndSize(MyFont.Gothic, 12);
			//作成日　表紙右上
			Stmp = MyDoc.MakeLepo.MakeDate.ToLongDateString();
			// Right alignment keeps the date's right end 49 points in from the right edge,
			// whatever its length.
			pdfcontent.ShowTextAligned(Element.ALIGN_RIGHT,
				Stmp, pageSize.Width - 49f, pageSize.Height - 78f, 0);
			//代理店名　表紙右下
			pdfcontent.SetFontAndSize(MyFont.Gothic, 14);
			// Holds the width of the contact-person name, so the Katagaki text can be placed just
			// to its left.
			float	fdai;
			Stmp = MyDoc.MakeLepo.AgName;
			pdfcontent.ShowTextAligned(Element.ALIGN_RIGHT,
				Stmp, pageSize.Width - 49f, pageSize.Height - 677f, 0);

			pdfcontent.SetFontAndSize(MyFont.Gothic, 12);
			Stmp = MyDoc.MakeLepo.ChaName;
			pdfcontent.ShowTextAligned(Element.ALIGN_RIGHT,
				Stmp, pageSize.Width - 49f, pageSize.Height - 694.28f, 0);
			// Measured with the font and size in effect at this point (Gothic 12), with kerning,
			// so this call must come after the SetFontAndSize for ChaName. E.g. a width of 60 puts
			// Katagaki's right end at Width - 119, which leaves a 10-point gap before the name
			// starting at Width - 109.
			fdai = pdfcontent.GetEffectiveStringWidth(Stmp, true);
			pdfcontent.SetFontAndSize(MyFont.Gothic, 8);
			Stmp = MyDoc.MakeLepo.Katagaki;
			pdfcontent.ShowTextAligned(Element.ALIGN_RIGHT,
				Stmp, pageSize.Width - 59f - fdai, pageSize.Height - 693f, 0);
			// The two note lines below set no font of their own, so they inherit the Gothic 10 set
			// here for the phone line.
			pdfcontent.SetFontAndSize(MyFont.Gothic, 10);
			Stmp = "TEL " + MyDoc.MakeLepo.Denwa;
			pdfcontent.ShowTextAligned(Element.ALIGN_RIGHT,
				Stmp, pageSize.Width - 49f, pageSize.Height - 708.68f, 0);

			//下の注記　表紙
			pdfcontent.SetTextMatrix(36f, pageSize.Height - 749.5f);
			// ShowText does not wrap, so each note line gets its own text matrix; the two
			// baselines are 17.28 points apart.
			Stmp = "★このレポートは、お客様にお聞きしたデータをもとに一定の条件で計算した内容をグラフや表にまとめたものです。";
			pdfcontent.ShowText(Stmp);
			pdfcontent.SetTextMatrix(36f, pageSize.Height - 766.78f);
			Stmp = "　また、将来の予測値は、経済情勢の変化等により変わる場合があります。";
			pdfcontent.ShowText(Stmp);
			// Text mode must be closed before the path operators that draw the rule.
			pdfcontent.EndText();
			// Draws a 1-point rule from 36 points in on the left to 36 points in on the right,
			// between the phone line and the notes.
			pdfcontent.SetLineWidth(1f);
			pdfcontent.MoveTo(36f, pageSize.Height - 732.3f);
			pdfcontent.LineTo(pageSize.Width - 36f, pageSize.Height - 732.3f);
			pdfcontent.Stroke();

			// The title block is 274 points wide and written at x 154, so it spans x 154 to 428.
			// Each of its two rows is at least 43 points tall.
			table = new PdfPTable(1);
			table.TotalWidth = 274;
			table.WidthPercentage = 100;
			// gothic is reused here, but the name table has already been written, so this change
			// of size, style (0 is normal) and colour affects only the banner cell.
			gothic.Size = 32;
			gothic.SetStyle(0);
			gothic.Color = new BaseColor(Color.White);
			// White text on a SteelBlue fill, with a border of the same colour, gives a solid
			// banner row.
			c1 = new PdfPCell(new Phrase("生　命　保　険", gothic));
			c1.BorderColor = new BaseColor(Color.SteelBlue);
			c1.BackgroundColor = new BaseColor(Color.SteelBlue);
			c1.BorderWidth = 2;
			c1.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
			c1.VerticalAlignment = Element.ALIGN_MIDDLE;
			c1.MinimumHeight = 43;
			table.AddCell(c1);
			// A separate font keeps this row's SteelBlue text colour from touching the white
			// banner font. This row has a border but no fill.
			Font gthick = new Font(MyFont.Gothic);
			gthick.Size = 26;
			gthick.Color = new BaseColor(Color.SteelBlue);
			c1 = new PdfPCell(new Phrase("契約内容レポート", gthick));
			c1.BorderColor = new BaseColor(Color.SteelBlue);
			c1.BorderWidth = 2;
			c1.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
			c1.VerticalAlignment = Element.ALIGN_MIDDLE;
			c1.MinimumHeight = 43;
			table.AddCell(c1);
			table.WriteSelectedRows(0, -1, 154f, pageSize.Height - 216f, pdfcontent);

			Rectangle	irofuchi;
			// The background panel spans x 169 to 417 and is 248 points tall, with its top 346
			// points below the page top. Its centre, used for the radial shading, is at x 293.
			irofuchi = new Rectangle( 169f, (pageSize.Height - 346f) - 248f, 417f, pageSize.Height - 346f);
			// A radial gradient from white at the panel centre (radius 0) to LightSlateGray at
			// radius 400. The panel's half-diagonal is about 175, so even its corners stay well
			// short of the outer colour.
			PdfShading pdfShading = PdfShading.SimpleRadial(pw, (irofuchi.Left + irofuchi.Right) / 2, (irofuchi.Top + irofuchi.Bottom) / 2, 0,
			(irofuchi.Left + irofuchi.Right) / 2, (irofuchi.Top + irofuchi.Bottom) / 2, 400, new BaseColor(Color.White), new BaseColor(Color.LightSlateGray));
			PdfShadingPattern pdfShadinPattern = new PdfShadingPattern(pdfShading);
			ShadingColor shadingcolor = new ShadingColor(pdfShadinPattern);
			// With a ShadingColor as its background, the rectangle is filled with the gradient
			// when Rectangle() draws it.
			irofuchi.BackgroundColor = shadingcolor;

			// The panel is drawn first so the three bars below paint over it.
			pdfcontent.Rectangle(irofuchi);

			// All three bars share a bottom edge at Height - 565, which is 29 points above the
			// panel bottom. Their tops differ: this bar reaches Height - 375 (190 tall), the next
			// Height - 470 (95 tall) and the last Height - 517.5 (47.5 tall).
			irofuchi = new Rectangle(327.4f, (pageSize.Height - 346f) - 248f + 29, 385.4f, pageSize.Height - 346f - 29);
			// The axial shading runs along the bottom edge from left to right, giving a horizontal
			// gradient. The two false flags stop it from extending past either end.
			pdfShading = PdfShading.SimpleAxial(pw, irofuchi.Left, irofuchi.Bottom, irofuchi.Right, irofuchi.Bottom,
			new BaseColor(Color.Azure), new BaseColor(Color.DeepSkyBlue), false, false);
			pdfShadinPattern = new PdfShadingPattern(pdfShading);
			shadingcolor = new ShadingColor(pdfShadinPattern);
			irofuchi.BackgroundColor = shadingcolor;
			pdfcontent.Rectangle(irofuchi);

			// This bar overlaps the previous one between x 327.4 and 334.6 and, being drawn later,
			// covers it there. The last bar likewise covers this one between x 262.6 and 284.2.
			irofuchi = new Rectangle(262.6f, (pageSize.Height - 346f) - 248f + 29, 334.6f, pageSize.Height - 346f - 124f);
			pdfShading = PdfShading.SimpleAxial(pw, irofuchi.Left, irofuchi.Bottom, irofuchi.Right, irofuchi.Bottom,
			new BaseColor(Color.Honeydew), new BaseColor(Color.Lime), false, false);
			pdfShadinPattern = new PdfShadingPattern(pdfShading);
			shadingcolor = new ShadingColor(pdfShadinPattern);
			irofuchi.BackgroundColor = shadingcolor;
			pdfcontent.Rectangle(irofuchi);

			irofuchi = new Rectangle(197.8f, (pageSize.Height - 346f) - 248f + 29, 284.2f, pageSize.Height - 346f - 171.5f);
			pdfShading = PdfShading.SimpleAxial(pw, irofuchi.Left, irofuchi.Bottom, irofuchi.Right, irofuchi.Bottom,
			new BaseColor(Color.MistyRose), new BaseColor(Color.Tomato), false, false);
			pdfShadinPattern = new PdfShadingPattern(pdfShading);
			shadingcolor = new ShadingColor(pdfShadinPattern);
			irofuchi.BackgroundColor = shadingcolor;
			pdfcontent.Rectangle(irofuchi);

		}
		/// <summary>
		/// Paints the explanatory page: a centred title and subtitle, two intro lines, then for
		/// each of the three types a heading, bullet text and a schematic box 300 by 100 before
		/// scaling, with arrows and labels. Almost every offset passes through NewF and is measured
		/// down from the top edge; font sizes are not scaled.
		/// </summary>
		public void IrohaPdf(Document doc, PdfWriter pw)
		{
			Rectangle   pageSize;
			//フォント準備
			Font	gothic;
			Chunk	ck;
			PdfPTable	table;
			PdfPCell	cell;
			PdfContentByte	pdfcontent;
			float	basex, basey;
			float	x1, y1, y2, y3;

			pageSize = doc.PageSize;
			// Both margins are NewF(49) = 36.358 points.
			basex = NewF(49f);
			basey = NewF(49f);
			pdfcontent = pw.DirectContent;
			pdfcontent.SetColorStroke(new BaseColor(Color.Black));
			table = new PdfPTable(1);
			table.TotalWidth = pageSize.Width;
			table.WidthPercentage = 100;
			gothic = new Font(MyFont.Gothic);
			gothic.Size = 32;
			ck = new Chunk("生命保険のいろは", gothic);
			ck.SetUnderline(1f, -2f);
			cell = new PdfPCell(new Phrase(ck));
			cell.Border = 0;
			cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
			cell.Padding = 0;
			cell.MinimumHeight = NewF(50);
			table.AddCell(cell);
			gothic = new Font(MyFont.Gothic);
			gothic.Size = 20;
			cell = new PdfPCell(new Phrase(new Chunk("（3つの基本型）", gothic)));
			cell.Border = 0;
			cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
			cell.Padding = 0;
			cell.MinimumHeight = NewF(30);
			table.AddCell(cell);
			// The table spans the full page width from x 0, so ALIGN_CENTER centres the title on
			// the page. Its top sits basey below the top edge.
			table.WriteSelectedRows(0, -1, 0f, pageSize.Height - basey, pdfcontent);

			//すべての保険会社・すべての種類の商品が、
			pdfcontent.BeginText();
			pdfcontent.SetFontAndSize(MyFont.Gothic, 11);
			// Adding the font size to the scaled offset puts the baseline one font size lower, so
			// the offset marks where the top of the text goes. E.g. 36.358 + 74.2 + 11 = 121.558
			// points below the top.
			pdfcontent.SetTextMatrix(basex + NewF(50f), pageSize.Height - (basey + NewF(100f) + 11));
			pdfcontent.ShowText("数多くの保険会社から多種多様の保険商品が販売され、一見複雑で難しく見える生命保険も、");
			pdfcontent.SetTextMatrix(basex + NewF(50f), pageSize.Height - (basey + NewF(117f) + 11));
			pdfcontent.ShowText("実は全て下記の3種類の単純な保険の組み合わせ（変形）からできています。");

			pdfcontent.SetFontAndSize(MyFont.Gothic, 20);
			pdfcontent.SetTextMatrix(basex, pageSize.Height - (basey + NewF(155f) + 20));
			pdfcontent.ShowText("①定期保険");
			// Bullet lines use Mincho 10 and are indented NewF(20) = 14.84 points past the
			// heading.
			pdfcontent.SetFontAndSize(MyFont.Mincho, 10);
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(186f) + 10));
			pdfcontent.ShowText("●期間中に亡くなった時に死亡保険金が支払われます。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(203f) + 10));
			pdfcontent.ShowText("●満期まで生存すると返戻金はありません。いわゆる掛け捨て型の保険です。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(220f) + 10));
			pdfcontent.ShowText("●その分保険料が割安なので、大型の保障が必要なときに適しています。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(237f) + 10));
			pdfcontent.ShowText("●途中解約しても、解約返戻金はわずかです。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(254f) + 10));
			pdfcontent.ShowText("(ただし、保険期間が長期のものや保険金額が逓増していくタイプの中には、解約返戻金が結構多いものもあります。)");

			// These two notes sit below the first diagram, whose box covers scaled offsets 310 to
			// 410 past basey.
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(440f) + 10));
			pdfcontent.ShowText("★満了時に自動更新するタイプの場合、保険料は更新時の年齢によりますので更新する度に高くなります。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(457f) + 10));
			pdfcontent.ShowText("★保険金額が逓増するタイプや逓減するタイプ、また保険金を遺族年金のように支給するタイプなどもあります。");

			pdfcontent.SetFontAndSize(MyFont.Gothic, 20);
			pdfcontent.SetTextMatrix(basex, pageSize.Height - (basey + NewF(495f) + 20));
			pdfcontent.ShowText("②終身保険");
			pdfcontent.SetFontAndSize(MyFont.Mincho, 10);
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(526f) + 10));
			pdfcontent.ShowText("●保険期間が終身続きますので、解約しないかぎり必ず死亡保険金が支払われます。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(545f) + 10));
			pdfcontent.ShowText("●将来の保険金支払いに備えて準備金を貯めていきますので、解約するとそれが解約返戻金として戻ってきます。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(562f) + 10));
			pdfcontent.ShowText("●その分、上記の定期保険に比べて保険料は高くなります。");

			pdfcontent.SetFontAndSize(MyFont.Gothic, 20);
			pdfcontent.SetTextMatrix(basex, pageSize.Height - (basey + NewF(760f) + 20));
			pdfcontent.ShowText("③養老保険");
			pdfcontent.SetFontAndSize(MyFont.Mincho, 10);
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(791f) + 10));
			pdfcontent.ShowText("●期間中に亡くなった場合は、死亡保険金が支払われます。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(808f) + 10));
			pdfcontent.ShowText("●満期時に生存していた場合は、死亡保険金と同額の満期保険金が支払われます。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(825f) + 10));
			pdfcontent.ShowText("●保険料が高いので大型保障には向きませんが、貯蓄性は極めて高くなります。");
			pdfcontent.SetTextMatrix(basex + NewF(20f), pageSize.Height - (basey + NewF(842f) + 10));
			pdfcontent.ShowText("●満期になった場合、更新はできません。");
			// Text mode is closed before the diagrams, because path operators are not allowed
			// inside a text object.
			pdfcontent.EndText();

			// x1 is the left edge of all three diagram boxes, and y1, y2 and y3 are their top
			// offsets from the page top. E.g. x1 = 36.358 + 111.3 = 147.658 and y1 = 36.358 +
			// 230.02 = 266.378.
			x1 = basex + NewF(150f);
			y1 = basey + NewF(261 + 49);
			y2 = basey + NewF(613 + 1);
			y3 = basey + NewF(849 + 49);
			pdfcontent.SetLineWidth(1f);

			// Gold remains the fill colour for every Fill and FillStroke below until it is
			// switched to black for the arrowheads.
			pdfcontent.SetColorFill(new BaseColor(Color.Gold));
			// First diagram: a shallow curve that starts and ends on the box's bottom edge is
			// filled gold, then the box outline is stroked over it.
			pdfcontent.MoveTo(x1, pageSize.Height - (y1 + NewF(100)));
			pdfcontent.CurveTo(x1 + NewF(150), pageSize.Height - (y1 + NewF(95)), x1 + NewF(250), pageSize.Height - (y1 + NewF(80)), x1 + NewF(300), pageSize.Height - (y1 + NewF(100)));
			pdfcontent.Fill();
			pdfcontent.Rectangle(x1, pageSize.Height - (y1 + NewF(100)), NewF(300f), NewF(100f));
			pdfcontent.Stroke();

			// Second diagram: the fill runs from the bottom-left corner, curves up to a point on
			// the upper slanted edge, then follows that edge to the tip and back down to the
			// bottom. The outline is a box whose right end comes to a point at NewF(450).
			pdfcontent.MoveTo(x1, pageSize.Height - (y2 + NewF(100)));
			pdfcontent.CurveTo(x1 + NewF(150), pageSize.Height - (y2 + NewF(85)), x1 + NewF(300), pageSize.Height - (y2 + NewF(80)), x1 + NewF(412.5f), pageSize.Height - (y2 + NewF(12.5f)));
			pdfcontent.LineTo(x1 + NewF(450), pageSize.Height - (y2 + NewF(50)));
			pdfcontent.LineTo(x1 + NewF(400), pageSize.Height - (y2 + NewF(100)));
			pdfcontent.Fill();
			pdfcontent.MoveTo(x1, pageSize.Height - y2);
			pdfcontent.LineTo(x1 + NewF(400), pageSize.Height - y2);
			pdfcontent.LineTo(x1 + NewF(450), pageSize.Height - (y2 + NewF(50)));
			pdfcontent.LineTo(x1 + NewF(400), pageSize.Height - (y2 + NewF(100)));
			pdfcontent.LineTo(x1, pageSize.Height - (y2 + NewF(100)));
			pdfcontent.ClosePathStroke();

			// Third diagram: the curve climbs from the bottom-left to the box's top-right corner,
			// and the fill closes down the right edge, so the area under the curve is filled. A
			// separate bar, NewF(30) wide and placed NewF(2) right of the box, is then filled and
			// outlined.
			pdfcontent.MoveTo(x1, pageSize.Height - (y3 + NewF(100)));
			pdfcontent.CurveTo(x1 + NewF(130), pageSize.Height - (y3 + NewF(70)), x1 + NewF(180), pageSize.Height - (y3 + NewF(60)), x1 + (NewF(300)), pageSize.Height - (y3));
			pdfcontent.LineTo(x1 + NewF(300), pageSize.Height - (y3 + NewF(100)));
			pdfcontent.Fill();
			pdfcontent.Rectangle(x1, pageSize.Height - (y3 + NewF(100)), NewF(300f), NewF(100f));
			pdfcontent.Stroke();
			pdfcontent.Rectangle(x1 + NewF(302), pageSize.Height - (y3 + NewF(100)), NewF(30f), NewF(100f));
			pdfcontent.FillStroke();

			// Arrow shafts are NewF(6) = 4.452 points thick. The horizontal shafts sit NewF(20)
			// above the box top and run from x1 + 12 to + 110 and from + 190 to + 288 (scaled).
			// That leaves the middle free for the centred label and 12 units at each end for the
			// arrowheads.
			pdfcontent.SetLineWidth(NewF(6));
			//保険期間目盛り
			pdfcontent.MoveTo(x1 + NewF(12), pageSize.Height - (y1 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(110), pageSize.Height - (y1 - NewF(20)));
			pdfcontent.Stroke();
			pdfcontent.MoveTo(x1 + NewF(190), pageSize.Height - (y1 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(288), pageSize.Height - (y1 - NewF(20)));
			pdfcontent.Stroke();
			//解約返戻金目盛り
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y1 + NewF(12)));
			// The vertical shafts sit NewF(30) left of the box and cover offsets 12 to 20 and 80
			// to 88 below its top. The arrowheads fill 0 to 12 and 88 to 100, and the side label
			// goes in the gap between.
			pdfcontent.LineTo(x1 - NewF(30), pageSize.Height - (y1 + NewF(20)));
			pdfcontent.Stroke();
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y1 + NewF(80)));
			pdfcontent.LineTo(x1 - NewF(30), pageSize.Height - (y1 + NewF(88)));
			pdfcontent.Stroke();
			//保険金額目盛り
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y2 + NewF(12)));
			pdfcontent.LineTo(x1 - NewF(30), pageSize.Height - (y2 + NewF(20)));
			pdfcontent.Stroke();
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y2 + NewF(80)));
			pdfcontent.LineTo(x1 - NewF(30), pageSize.Height - (y2 + NewF(88)));
			pdfcontent.Stroke();
			//保険期間目盛り
			pdfcontent.MoveTo(x1 + NewF(12), pageSize.Height - (y3 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(110), pageSize.Height - (y3 - NewF(20)));
			pdfcontent.Stroke();
			pdfcontent.MoveTo(x1 + NewF(190), pageSize.Height - (y3 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(288), pageSize.Height - (y3 - NewF(20)));
			pdfcontent.Stroke();
			//解約返戻金目盛り
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y3 + NewF(12)));
			pdfcontent.LineTo(x1 - NewF(30), pageSize.Height - (y3 + NewF(20)));
			pdfcontent.Stroke();
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y3 + NewF(80)));
			pdfcontent.LineTo(x1 - NewF(30), pageSize.Height - (y3 + NewF(88)));
			pdfcontent.Stroke();

			//補助線
			pdfcontent.SetLineWidth(0.1f);
			// The arrowheads are black triangles with a 0.1-point outline, each 12 units long and
			// 12 units wide. Their tips sit level with the box's left and right edges or its top
			// and bottom edges.
			pdfcontent.SetColorFill(new BaseColor(Color.Black));
			// Miter joins keep the triangle corners sharp.
			pdfcontent.SetLineJoin(PdfContentByte.LINE_JOIN_MITER);
			//保険期間目盛り
			pdfcontent.MoveTo(x1, pageSize.Height - (y1 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(12), pageSize.Height - (y1 - NewF(14)));
			pdfcontent.LineTo(x1 + NewF(12), pageSize.Height - (y1 - NewF(26)));
			// ClosePathFillStroke closes each triangle back to its tip, then fills and outlines it
			// in one operation.
			pdfcontent.ClosePathFillStroke();
			pdfcontent.MoveTo(x1 + NewF(300), pageSize.Height - (y1 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(288), pageSize.Height - (y1 - NewF(14)));
			pdfcontent.LineTo(x1 + NewF(288), pageSize.Height - (y1 - NewF(26)));
			pdfcontent.ClosePathFillStroke();
			//解約返戻金目盛り
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - y1);
			pdfcontent.LineTo(x1 - NewF(36), pageSize.Height - (y1 + NewF(12)));
			pdfcontent.LineTo(x1 - NewF(24), pageSize.Height - (y1 + NewF(12)));
			pdfcontent.ClosePathFillStroke();
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y1 + NewF(100)));
			pdfcontent.LineTo(x1 - NewF(36), pageSize.Height - (y1 + NewF(88)));
			pdfcontent.LineTo(x1 - NewF(24), pageSize.Height - (y1 + NewF(88)));
			pdfcontent.ClosePathFillStroke();
			//保険金額目盛り
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - y2);
			pdfcontent.LineTo(x1 - NewF(36), pageSize.Height - (y2 + NewF(12)));
			pdfcontent.LineTo(x1 - NewF(24), pageSize.Height - (y2 + NewF(12)));
			pdfcontent.ClosePathFillStroke();
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y2 + NewF(100)));
			pdfcontent.LineTo(x1 - NewF(36), pageSize.Height - (y2 + NewF(88)));
			pdfcontent.LineTo(x1 - NewF(24), pageSize.Height - (y2 + NewF(88)));
			pdfcontent.ClosePathFillStroke();
			//保険期間目盛り
			pdfcontent.MoveTo(x1, pageSize.Height - (y3 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(12), pageSize.Height - (y3 - NewF(14)));
			pdfcontent.LineTo(x1 + NewF(12), pageSize.Height - (y3 - NewF(26)));
			pdfcontent.ClosePathFillStroke();
			pdfcontent.MoveTo(x1 + NewF(300), pageSize.Height - (y3 - NewF(20)));
			pdfcontent.LineTo(x1 + NewF(288), pageSize.Height - (y3 - NewF(14)));
			pdfcontent.LineTo(x1 + NewF(288), pageSize.Height - (y3 - NewF(26)));
			pdfcontent.ClosePathFillStroke();
			//解約返戻金目盛り
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - y3);
			pdfcontent.LineTo(x1 - NewF(36), pageSize.Height - (y3 + NewF(12)));
			pdfcontent.LineTo(x1 - NewF(24), pageSize.Height - (y3 + NewF(12)));
			pdfcontent.ClosePathFillStroke();
			pdfcontent.MoveTo(x1 - NewF(30), pageSize.Height - (y3 + NewF(100)));
			pdfcontent.LineTo(x1 - NewF(36), pageSize.Height - (y3 + NewF(88)));
			pdfcontent.LineTo(x1 - NewF(24), pageSize.Height - (y3 + NewF(88)));
			pdfcontent.ClosePathFillStroke();

			// The labels are drawn last so they sit on top of the shapes.
			pdfcontent.BeginText();
			pdfcontent.SetFontAndSize(MyFont.Gothic, 20);
			// The "終身" label starts NewF(470) right of x1, just past the arrow tip at NewF(450),
			// near the middle of that box's height.
			pdfcontent.SetTextMatrix(x1 + NewF(470), pageSize.Height - (y2 + NewF(40) + 15));
			pdfcontent.ShowText("終身");
			pdfcontent.SetFontAndSize(MyFont.Gothic, 10);
			// ShowTextAligned centres the period label on x1 + NewF(150). That is the middle of
			// the 300-wide box and of the gap between the two horizontal shafts.
			pdfcontent.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER,
				"保険期間", x1 + NewF(150), pageSize.Height - (y1 - NewF(14)), 0);
			pdfcontent.SetTextMatrix(x1 + NewF(150), pageSize.Height - (y1 + NewF(75) + 10));
			pdfcontent.ShowText("解約返戻金");
			pdfcontent.SetTextMatrix(x1 + NewF(300), pageSize.Height - (y2 + NewF(70) + 10));
			pdfcontent.ShowText("解約返戻金");
			pdfcontent.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER,
				"保険期間", x1 + NewF(150), pageSize.Height - (y3 - NewF(14)), 0);
			pdfcontent.SetTextMatrix(x1 + NewF(200), pageSize.Height - (y3 + NewF(60) + 10));
			pdfcontent.ShowText("解約返戻金");

			// The side labels use MyFont.GothicT and start at the vertical shaft's x position,
			// NewF(22) below the box top, inside the shaft's gap.
			pdfcontent.SetFontAndSize(MyFont.GothicT, 10);
			pdfcontent.SetTextMatrix(x1 - NewF(30), pageSize.Height - (y1 + NewF(22)));
			pdfcontent.ShowText("保険金額");
			pdfcontent.SetTextMatrix(x1 - NewF(30), pageSize.Height - (y2 + NewF(22)));
			pdfcontent.ShowText("保険金額");
			pdfcontent.SetTextMatrix(x1 - NewF(30), pageSize.Height - (y3 + NewF(22)));
			pdfcontent.ShowText("保険金額");
			pdfcontent.SetTextMatrix(x1 + NewF(317), pageSize.Height - (y3 + NewF(16)));
			pdfcontent.ShowText("満期保険金");
			pdfcontent.EndText();

		}
		/// <summary>
		/// Builds one 9-column table: header rows that repeat on each page, a footer spacer, and a
		/// four-row block for each entry in MyDoc.Pitems. The table is then added to the document
		/// flow.
		/// </summary>
		public void ItiranPdf(Document doc, PdfWriter pw)
		{
			PdfPTable	table;
			PdfContentByte pdfcontent = pw.DirectContent;
			pdfcontent.SetColorStroke(new BaseColor(Color.Black));
			Font gothic = new Font(MyFont.Gothic, 10);
			Font gothic_h = new Font(MyFont.Gothic, 12);
			Font mincho = new Font(MyFont.Mincho, 9);

			table = new PdfPTable(9);
			// The relative widths add up to 709, so e.g. the first column gets 32/709 of the table
			// width, which is 86% of the page's usable width.
			table.WidthPercentage = 86f;
			table.SetWidths(new int[] { 32, 60, 134, 60, 71, 60, 116, 60, 116 });
			table.DefaultCell.Padding = 0;
			table.DefaultCell.BorderWidth = 0.3f;
			// A spacer row NewF(49) = 36.358 points tall above the title banner.
			PdfPCell b_c = new PdfPCell
			{
				Colspan = 9,
				Border = 0,
				MinimumHeight = NewF(49)
			};
			table.AddCell(b_c);
			PdfPCell c0 = new PdfPCell(new Phrase("保　険　証　券　一　覧", gothic_h))
			{
				Colspan = 9,
				HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
				VerticalAlignment = iTextSharp.text.Element.ALIGN_MIDDLE,
				Border = 0,
				BackgroundColor = new BaseColor(Color.LightSeaGreen),
				MinimumHeight = NewF(32),
				Padding = 0
			};
			table.AddCell(c0);

			PdfPCell blank = new PdfPCell
			{
				Colspan = 9,
				Border = 0,
				MinimumHeight = NewF(28)
			};
			table.AddCell(blank);
			PdfPCell footer = new PdfPCell
			{
				Colspan = 9,
				Border = 0,
				MinimumHeight = NewF(49)
			};
			table.AddCell(footer);
			// The first four rows are header rows, and the last of them also serves as the one
			// footer row. So the spacer, title and blank rows repeat at the top of each page and
			// the NewF(49) spacer at the bottom, which is why the footer cell must be the fourth
			// row added.
			table.HeaderRows = 4;
			table.FooterRows = 1;

			#region 一覧テーブル
			// Each policy takes four grid rows plus a spacer row. Cells fill the grid left to
			// right and skip columns held by earlier Rowspan cells, so the order of the AddCell
			// calls decides where each value lands.
			for(int n = 0; n < MyDoc.Pitems.Count; n++)
			{
				// The 1-based policy number, spanning the block's four rows in column 1.
				PdfPCell no = new PdfPCell(new Phrase($"{n+1}", gothic))
				{
					Rowspan = 4,
					HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					Padding = 0,
				};
				table.AddCell(no);
				// Row 1: a label and the company name across columns 2 to 5, then a label and the
				// product name across columns 6 to 9.
				PdfPCell kaisha1 = new PdfPCell(new Phrase("保険会社", mincho))
				{
					HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					Padding = 0,
					MinimumHeight = NewF(21)
				};
				table.AddCell(kaisha1);
				PdfPCell kaisha2 = new PdfPCell(new Phrase(MyDoc.Pitems[n].CompName, gothic))
				{
					Colspan = 3,
					HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					Indent = 2,
					Padding = 0
				};
				table.AddCell(kaisha2);
				PdfPCell howa1 = new PdfPCell(new Phrase("商 品 名", mincho))
				{
					HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
					VerticalAlignment = iTextSharp.text.Element.ALIGN_MIDDLE,
					Padding = 0
				};
				table.AddCell(howa1);
				PdfPCell howa2 = new PdfPCell(new Phrase(MyDoc.Pitems[n].TradName, gothic))
				{
					Colspan = 3,
					HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					Indent = 2,
					Padding = 0
				};
				table.AddCell(howa2);
				// Row 2: column 1 is held by the number, so the contract holder takes columns 2 to
				// 5. The term pair and the payment-period pair take columns 6 to 9.
				PdfPCell seiyaku1 = new PdfPCell(new Phrase("契約者名", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					MinimumHeight = NewF(21)
				};
				table.AddCell(seiyaku1);
				PdfPCell seiyaku2 = new PdfPCell(new Phrase(MyDoc.Pitems[n].PlName + "　様", gothic))
				{
					Colspan = 3,
					HorizontalAlignment = Element.ALIGN_LEFT,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					Indent = 2,
					Padding = 0
				};
				table.AddCell(seiyaku2);
				PdfPCell kikan1 = new PdfPCell(new Phrase("保険期間", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(kikan1);
				PdfPCell kikan2 = new PdfPCell(new Phrase(Validation.GetMankiStr(n), gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(kikan2);
				PdfPCell haraikikan1 = new PdfPCell(new Phrase("払込期間", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(haraikikan1);
				PdfPCell haraikikan2 = new PdfPCell(new Phrase(Validation.GetSumiStr(n), gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(haraikikan2);
				// Row 3 begins with two cells that span rows 3 and 4 in columns 2 and 3, so row 4
				// starts at column 4.
				PdfPCell hihoken1 = new PdfPCell(new Phrase("被保険者", mincho))
				{
					Rowspan = 2,
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(hihoken1);
				PdfPCell hihoken2 = new PdfPCell(new Phrase(MyDoc.Hitems[MyDoc.Pitems[n].HiIndex].HihoName + "　様", gothic))
				{
					Rowspan = 2,
					Padding = 0,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					HorizontalAlignment = Element.ALIGN_LEFT,
					Indent = 2
				};
				table.AddCell(hihoken2);
				PdfPCell keiyakubi1 = new PdfPCell(new Phrase("契約日", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					MinimumHeight = NewF(21)
				};
				table.AddCell(keiyakubi1);
				PdfPCell keiyakubi2 = new PdfPCell(new Phrase(Validation.JapanDateStr(MyDoc.Pitems[n].Keibi, 0), gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(keiyakubi2);
				PdfPCell hyougaku1 = new PdfPCell(new Phrase("保険金額", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(hyougaku1);
				// A zero or negative amount leaves the cell empty. Otherwise "#,#" adds thousands
				// separators, e.g. 1500 becomes "1,500万円".
				int hyougaku = PrintMath.FiastAmount(n);
				string hyougakustr = "";
				if(hyougaku > 0)
				{
					hyougakustr = hyougaku.ToString("#,#") + "万円";
				}
				PdfPCell hyougaku2 = new PdfPCell(new Phrase(hyougakustr, gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(hyougaku2);
				PdfPCell harai1 = new PdfPCell(new Phrase("払込方法", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(harai1);
				// The payment method is read from MyDoc.PLists at the same index n, so PLists
				// needs an entry for every policy in Pitems.
				PdfPCell harai2 = new PdfPCell(new Phrase(Validation.HraiStr(MyDoc.PLists[n].Harai), gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(harai2);
				// Row 4: columns 4 to 9 hold the contract age, the daily hospital amount and the
				// premium, each with its label.
				PdfPCell nenrei1 = new PdfPCell(new Phrase("契約年齢", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE,
					MinimumHeight = NewF(21)
				};
				table.AddCell(nenrei1);
				// The age is wrapped as "満" + age + "歳", e.g. 35 gives "満35歳".
				PdfPCell nenrei2 = new PdfPCell(new Phrase("満" + Validation.GetKeiAge(n).ToString() + "歳", gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(nenrei2);
				// This label is the only cell that sets its border width explicitly, to 0.1.
				PdfPCell nyuin1 = new PdfPCell(new Phrase("入院日額", mincho))
				{
					Padding = 0,
					BorderWidth = 0.1f,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(nyuin1);
				int nyuin = PrintMath.FiastNuin(n);
				string nyuinstr = "";
				if(nyuin > 0)
				{
					nyuinstr = nyuin.ToString("#,#") + "円";
				}
				PdfPCell nyuin2 = new PdfPCell(new Phrase(nyuinstr, gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(nyuin2);
				PdfPCell hoken1 = new PdfPCell(new Phrase("保険料", mincho))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(hoken1);
				string hokenstr = "";
				// The premium is a double, and "#,#" rounds it to a whole number, e.g. 12345.6
				// becomes "12,346円". Zero or below leaves the cell empty.
				double hoken = PrintMath.FiastP(n);
				if(hoken > 0)
				{
					hokenstr = hoken.ToString("#,#") + "円";
				}
				PdfPCell hoken2 = new PdfPCell(new Phrase(hokenstr, gothic))
				{
					Padding = 0,
					HorizontalAlignment = Element.ALIGN_CENTER,
					VerticalAlignment = Element.ALIGN_MIDDLE
				};
				table.AddCell(hoken2);
				// A full-width spacer NewF(12) = 8.904 points tall separates one policy's block
				// from the next.
				PdfPCell bko = new PdfPCell
				{
					Colspan = 9,
					Border = 0,
					MinimumHeight = NewF(12)
				};
				table.AddCell(bko);
			}
			#endregion

			// The table is added through the document flow rather than at fixed coordinates, so
			// iText handles the page breaks and the repeated header and footer rows.
			doc.Add(table);

			return ;
		}

		/// <summary>
		/// Scales a layout distance by 0.742, e.g. NewF(100) = 74.2 and NewF(49) = 36.358. IrohaPdf
		/// and ItiranPdf pass most distances through it; HyousiPdf uses raw values.
		/// </summary>
		private float	NewF(float f)
		{
			return (f * 0.742f);
		}

	}
}

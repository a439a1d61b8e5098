/*
 * Draws one policy's page comparing cumulative premiums with their tax treatment onto the writer's
 * direct content. The page has a heading band, a chart, a two-row summary of tax notes for the
 * main contract, seven rider slots and the tax rate, and a yearly table. It first builds pItems,
 * which holds running totals of premium (Pei), deductible amount (Son), tax saving (Zei) and net
 * cost (Jtu) for each age from keiAge to 99. It then gathers tax text from Validation.MainZei and
 * TokuZei. The chart, scaled by the larger of the final premium total and PrintMath.MaxHenrei,
 * shows refund bars, a red premium line and a blue dashed net-cost line. Each block is placed
 * below the previous one through NewF, and graphics state changes are undone in sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using iTextSharp.text;
using iTextSharp.text.pdf;



namespace VisualSeiho2
{
    class PDF_E
    {
       
        /// <summary>
        /// polNo must index MyDoc.Pitems, PLists, SLists, HenLists and Mitems. The tax rate comes
        /// from MyDoc.MakeLepo, and everything is drawn on pw.DirectContent.
        /// </summary>
        public void SyokenZeiPdf(int polNo, iTextSharp.text.Document doc, iTextSharp.text.pdf.PdfWriter pw)
        {
            //master.cs中のAddPage時に必ず呼ぶようにすること

            Rectangle dSize = doc.PageSize;
            PdfContentByte cb = pw.DirectContent;
                        
            //デフォルトの色を白から黒に変更, 線の色も黒に変更
            cb.SetColorStroke(new BaseColor(System.Drawing.Color.Black));

            //被保険者名
            string hihoName = MyDoc.Hitems[MyDoc.Pitems[polNo].HiIndex].HihoName;

            //保険始期
            DateTime keibi = MyDoc.Pitems[polNo].Keibi;

            //契約年齢
            int keiAge = Validation.GetKeiAge(polNo);

            //主契約の満期年齢
            int mankiAge = Validation.GetMainMankiAge(polNo, 0);

            //既履行年数
            int sumiAge = Validation.GetSumiAge(polNo);

            //法人税率
            int taxRate =  (int)Math.Round(MyDoc.MakeLepo.TaxRate * 100, MidpointRounding.AwayFromZero);                  

            //払込回数の係数
            int haraiCount;
            // Harai 2 gives a factor of 1, Harai 1 gives 2, and anything else gives 12.
            if (MyDoc.PLists[polNo].Harai == 2) //年払い
            {
                haraiCount = 1;
            }
            else if (MyDoc.PLists[polNo].Harai == 1) //半年払い
            {
                haraiCount = 2;
            }
            else //月払い(9または12）
            {
                haraiCount = 12;
            }

            //払込保険料税務累計一覧作成
            List<PesuiItem> pItems = new List<PesuiItem>();
            double pei = 0;
            // son adds MainSon and SpeSon for each age without the haraiCount factor that pei
            // uses.
            double son = 0;                
            for (int i = keiAge; i < 100; i++)
            {
                pei  += (PrintMath.MainPei(i, polNo) + PrintMath.SpePei(i, polNo)) * haraiCount; //ひと月分の計算式に haraiCount を掛ける こと！
                son  += PrintMath.MainSon(i, polNo)  + PrintMath.SpeSon(i, polNo);               
                // taxRate holds TaxRate × 100 rounded, and × 0.0001 undoes that. For example, a
                // TaxRate of 33.62 gives 3362, so son is multiplied by 0.3362: a son of 1,000,000
                // gives a zei of 336,200, rounded to whole yen. Because son is a running total,
                // zei is cumulative too.
                double zei = Math.Round(son * taxRate * 0.0001, MidpointRounding.AwayFromZero) ; //損金の何割を節税と定義して計算
                // For example, pei 2,000,000 minus zei 336,200 gives jtu 1,663,800. This value
                // drives the blue line and the net-cost columns.
                double jtu = pei - zei;                                                          //支払保険料−節税額          

                PesuiItem item = new PesuiItem
                {
                    Pei = pei,
                    Son = son,
                    Zei = zei,
                    Jtu = jtu
                };
                pItems.Add(item);
            }

            //返戻金情報リンク
            HenList henItem = MyDoc.HenLists[polNo];
       
            //主契約 税務コメント作成
            int main_index = MyDoc.Mitems[polNo].MainIndex;
            int main_ageTeeki = MyDoc.Mitems[polNo].Kousin;
            bool thBool = MyDoc.PLists[polNo].Mh;
            // This text becomes the main-contract cell under "主 契 約" in the summary table.
            string zeiTaxCom = Validation.MainZei(main_index, keiAge, mankiAge, main_ageTeeki, sumiAge, thBool, Validation.IsNewTeizo(keibi), Validation.IsNewGan(keibi), Validation.IsNewIryo(keibi), MyDoc.Mitems[polNo].zenson, MyDoc.Mitems[polNo], keibi);
            
            //特約 税務コメント作成
            List<SZItem> sz2s = new List<SZItem>();
            // There are always seven rider slots, 0 to 6, and each adds one SZItem even when
            // empty, so the summary columns 1 to 7 stay aligned. Zeime is filled only when SpeKind
            // is non-empty.
            for (int i = 0; i <= 6; i++)
            {
                SZItem sz2 = new SZItem()
                {
                    Sname = MyDoc.SLists[polNo].SItems[i].SpeName
                };                

                if (!MyDoc.SLists[polNo].SItems[i].SpeKind.Equals(""))
                {
                    int spe_index = KindName.TokuIndex(MyDoc.SLists[polNo].SItems[i].SpeKind);
                    int spe_age = Validation.GetSpeMankiAge(polNo, i, 0);              
                    int spe_ageTeeki = MyDoc.SLists[polNo].SItems[i].Kousin;
                    // Every rider uses the PLists Th flag, while the main contract uses Mh.
                    bool speBool = MyDoc.PLists[polNo].Th;
                    sz2.Zeime = Validation.TokuZei(spe_index, keiAge, spe_age, spe_ageTeeki, sumiAge, speBool, Validation.IsNewTeizo(keibi), keibi, main_index, MyDoc.SLists[polNo].SItems[i].HenKubun);                    
                }
                sz2s.Add(sz2);
            }

            //説明枠
            float sx = NewF(49);                                   //左端位置
            float sy = (dSize.Height - NewF(49));                  //上端位置
            float sWidth = NewF(709);                              //横幅
            // This is the same 32-high band as the other pages, filled khaki. The fill is reset to
            // black after filling so that the heading text is black.
            cb.Rectangle(sx, sy - NewF(32), sWidth, NewF(32));
            cb.SetColorFill(new BaseColor(System.Drawing.Color.Khaki));
            cb.Fill();
            cb.SetColorFill(new BaseColor(System.Drawing.Color.Black));
            cb.BeginText();
            cb.SetFontAndSize(MyFont.Gothic, 12);
            string heading = string.Format("　証券({0})　　{1} 様　　　保　険　料　税　務　累　計", polNo + 1, hihoName);
            cb.ShowTextAligned(Element.ALIGN_LEFT, heading, sx, sy - NewF(22), 0);
            cb.EndText();

            //グラフ枠
            cb.SetLineWidth(0.5f);

            //グラフ左上の座標
            float gx = sy - NewF(47);             
            // gx is the chart frame top and gy is the plot baseline 230 below; the plot is 200
            // high. zy is the frame bottom, 260 below gx.
            float gy = gx - NewF(230);
            
            //グラフ原点
            float zx = sx + NewF(79);
            float zy = gx - NewF(260);

            //経過年数
            int gGann = 100 - keiAge;

            //ひと目盛の横幅
            float yWidth = NewF(Convert.ToSingle(Math.Round(610d / gGann, 6, System.MidpointRounding.AwayFromZero)));

            //グラフ横敵せ
            float gWidth = yWidth * gGann;

            // The outer chart frame spans 260 upward from zy, and the axis runs from the baseline
            // to gy + 200.
            cb.Rectangle(sx, zy, sWidth, NewF(260));    　　  //グラフ外枠
            cb.MoveTo(zx, gy + NewF(200));                    //横軸
            cb.LineTo(zx, gy);                               //縦軸
            cb.Stroke();

            for (int i = 0; i < 6; i++)
            {
                cb.MoveTo(zx, gy + NewF(40) * i);
                cb.LineTo(zx + gWidth, gy + NewF(40) * i);
                if (i > 0) { cb.SetLineDash(2.0f, 0); } //2ピクセル線2ピクセル空白
                cb.Stroke();
            }
            cb.SetLineDash(0f);
                           
            // Each year column gets one short tick at its right boundary.
            for (int i = 0; i < gGann; i++)
            {
                cb.MoveTo(zx + yWidth * (i + 1), gy);
                cb.LineTo(zx + yWidth * (i + 1), gy + NewF(4));
                cb.Stroke();
            }

            //累計の100歳時が累計解約返戻金最大値とグラフ最大値を下回る場合は最大値を置き換える
            double allPei = pItems[pItems.Count - 1].Pei;
            // The scale is the larger of the final premium total and the largest refund, with a
            // floor of 0. The Zei and Jtu lines are not part of it.
            double grapMax = allPei;            
            if (grapMax < PrintMath.MaxHenrei(henItem)) { grapMax = PrintMath.MaxHenrei(henItem); }
            if (grapMax < 0) { grapMax = 0; }

            //グラフ最大値を 250万の倍数に変更
            double grapBaios250 = Math.Ceiling(grapMax / 2500000);

            //背景色を薄くする
            PdfGState state0 = new PdfGState();
            // Bars use 90% fill opacity, which is reset to 1.0 before the lines are drawn.
            state0.FillOpacity = 0.9f;
            cb.SetGState(state0);

            //凡例枠
            Rectangle rect = new Rectangle(zx + NewF(13), gx - NewF(88), zx + NewF(25), gx - NewF(70));
            // This swatch sits lower than on the refund-only page, at gx - 88 to gx - 70, to leave
            // room for a third legend entry; its label is at gx - 83.
            ShadingColor sColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter, rect.Left, rect.Bottom, rect.Right, rect.Bottom, new BaseColor(System.Drawing.Color.Goldenrod), BaseColor.Yellow, false, false)));
            rect.BackgroundColor = sColor;       
            cb.Rectangle(rect);

            //グラフ：解約返戻金
            for (int i = 0; i < henItem.HenItems.Count(); i++)
            {
                double num = henItem.HenItems[i].H;
                if (num > 0)
                {
                    // Example: with grapBaios250 3 the top is 7,500,000, so a refund of 3,000,000
                    // maps to 80 of the 200 plot units before NewF.
                    float gHeight = NewF(Convert.ToSingle(Math.Round((num * 200) / (grapBaios250 * 2500000), 6, System.MidpointRounding.AwayFromZero)));
                    // HenItems[i] fills the column between widths i+1 and i+2, one column to the
                    // right of line segment i.
                    Rectangle r = new Rectangle(zx + yWidth * (i + 1), gy, zx + yWidth * (i + 2), gy + gHeight);                    
                    ShadingColor scolor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(cb.PdfWriter, r.Left, r.Bottom, r.Right, r.Bottom, new BaseColor(System.Drawing.Color.Goldenrod), BaseColor.Yellow, false, false)));
                    r.BackgroundColor = scolor;
                    cb.Rectangle(r);
                }
            }

            //背景色を元に戻す
            PdfGState state = new PdfGState();
            state.FillOpacity = 1.0f;
            cb.SetGState(state);
            
            //グラフ：支払保険料累計
            cb.SetColorStroke(new BaseColor(System.Drawing.Color.Red));
            cb.SetLineWidth(2.0f);

            //見本線
            cb.MoveTo(zx + NewF(9), gx - NewF(40));
            cb.LineTo(zx + NewF(29), gx - NewF(40));
            cb.Stroke();

            // The red premium line chains segments through prevGH, which starts at 0 at the
            // origin, and skips any segment whose two ends are both zero.
            float prevGH = 0;                       
            for (int i = 0; i < pItems.Count; i++)
            {
                float gHeight = NewF(Convert.ToSingle(Math.Round(pItems[i].Pei * 200 / (grapBaios250 * 2500000), 6, System.MidpointRounding.AwayFromZero)));                    
                cb.MoveTo(zx + yWidth * (i), gy + prevGH);
                if (prevGH > 0 || gHeight > 0) {
                    cb.LineTo(zx + yWidth * (i + 1), gy + gHeight);
                    cb.Stroke();
                }
                prevGH = gHeight;
            }

            //グラフ：実質負担額累計
            cb.SetColorStroke(new BaseColor(System.Drawing.Color.Blue));
            cb.SetLineWidth(2.0f);
            // The net-cost line is blue and dashed, 2 on and 2 off. The dash stays active through
            // the sample and the loop and is cleared once the line is done.
            cb.SetLineDash(2, 0);           

            //見本線
            cb.MoveTo(zx + NewF(9), gx - NewF(60));
            // The legend sample is drawn at gx - 60, beside the label at gx - 64.
            cb.LineTo(zx + NewF(29), gx - NewF(60));
            cb.Stroke();
            
            // prevGHs is kept separate from prevGH because this line starts again from the origin.
            float prevGHs = 0;                                        
            for (int i = 0; i < pItems.Count; i++)
            {                    
                // Heights use the same scale as the premium line, so the gap between the red and
                // blue lines shows the cumulative Zei.
                float gHeight = NewF(Convert.ToSingle(Math.Round(pItems[i].Jtu * 200 / (grapBaios250 * 2500000), 6, System.MidpointRounding.AwayFromZero)));                    
                cb.MoveTo(zx + yWidth * (i), gy + prevGHs);
                if (prevGHs > 0 || gHeight > 0) {
                    cb.LineTo(zx + yWidth * (i + 1), gy + gHeight);
                    cb.Stroke();
                }
                prevGHs = gHeight;
            }

            // Black, 0.5 and a solid line are restored because the table frames below are stroked
            // with the current state.
            cb.SetColorStroke(new BaseColor(System.Drawing.Color.Black));
            cb.SetLineWidth(0.5f);            
            cb.SetLineDash(0);

            cb.BeginText();
            cb.SetFontAndSize(MyFont.Gothic, 9);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, "(円)", zx - NewF(4), gx - NewF(16), 0);
            cb.ShowTextAligned(Element.ALIGN_LEFT, "支払保険料", zx + NewF(31), gx - NewF(44), 0);
            cb.ShowTextAligned(Element.ALIGN_LEFT, "実質負担額", zx + NewF(31), gx - NewF(64), 0);
            cb.ShowTextAligned(Element.ALIGN_LEFT, "解約返戻金", zx + NewF(31), gx - NewF(83), 0);
            cb.ShowTextAligned(Element.ALIGN_RIGHT, "(歳)", sx + sWidth - NewF(6), zy + NewF(4), 0);

            // Ages at multiples of 5 from keiAge are labelled, each centred on its year column, up
            // to gGann inclusive.
            for (int i = 0; i <= gGann; i++)
            {
                if (Math.IEEERemainder(i, 5) == 0)
                {
                    string sitem = string.Format("{0}", keiAge + i);
                    cb.ShowTextAligned(Element.ALIGN_CENTER, sitem, zx + yWidth * (i + 0.5f), gy - NewF(14), 0);
                }
            }

            cb.SetFontAndSize(MyFont.Numlic, 9);

            // The labels step by grapBaios250 × 500,000, one per grid line; with 3 that gives
            // 1,500,000 up to 7,500,000.
            for (int i = 1; i <= 5; i++)
            {
                double sitem = grapBaios250 * (i * 500000);
                cb.ShowTextAligned(Element.ALIGN_RIGHT, sitem.ToString("#,#"), zx - NewF(4), gy - NewF(4) + NewF(40) * i, 0);
            }
            cb.EndText();


            //付表枠
            
            float fx = zy - NewF(4);        //付表枠山際
 
            ////付表：フォント
            Font aFont = new iTextSharp.text.Font(MyFont.Mincho, 9);
            // aFont is for titles, bFont (size 8) is for the narrower rider names, cFont is for
            // the tax-note row, and dFont is for figures.
            Font bFont = new iTextSharp.text.Font(MyFont.Mincho, 8);
            Font cFont = new iTextSharp.text.Font(MyFont.Gothic, 9);
            Font dFont = new iTextSharp.text.Font(MyFont.Numlic, 9);

            // Nine columns hold the main contract, seven riders and the tax rate. The widths sum
            // to 709, matching sWidth before scaling. fx, set above, is 4 below the chart frame
            // bottom.
            PdfPTable table1 = new PdfPTable(9);
            table1.TotalWidth = sWidth;
            table1.SetWidths(new int[] { 79, 79, 79, 79, 79, 79, 79, 79, 77 });

            //主契約と特約，実効税率タイトル
            string[,] items2 = new string[2, 9];
            items2[0, 0] = "主 契 約";

            items2[1, 0] = zeiTaxCom;
            
            items2[0, 8] = "実効税率";
            // tRate reverses the ×100 scaling: 3362 becomes 33.62, which is shown as "33.62%".
            double tRate = taxRate * 0.01;            
            items2[1, 8] = string.Format("{0}%", tRate.ToString("0.00"));

            // Rider slot i goes into column i+1, after the main contract.
            for (int i = 0; i < 7; i++)
            {
                items2[0, i + 1] = sz2s[i].Sname;
                items2[1, i + 1] = sz2s[i].Zeime;
            }
            
            //表示部
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // The second row uses the Gothic font. In the title row, the main and tax-rate
                    // titles are size 9 and the rider names size 8.
                    Font stFont;
                    if (i > 0)
                    {
                        stFont = cFont;
                    }
                    else if (j == 0 || j == 8)
                    {
                        stFont = aFont;
                    }
                    else
                    {
                        stFont = bFont;
                    }

                    PdfPCell cel = new PdfPCell(new Phrase(items2[i, j], stFont))
                    {
                        HorizontalAlignment = Element.ALIGN_CENTER,                                        
                        BorderWidth = (float)0.5,
                        PaddingBottom = 0,
                        PaddingLeft = 0,
                        PaddingRight = 0
                    };
                    // The title row is 20.5 high and the note row 24, which makes 44.5 in total.
                    if (i == 0)
                    {
                        cel.FixedHeight = NewF(20.5f);
                        cel.PaddingTop = 2;
                    }
                    else
                    {
                        cel.FixedHeight = NewF(24f);
                        cel.PaddingTop = 3;
                    }
                    table1.AddCell(cel);
                }

                // Each pass writes every row added so far with its top-left corner at (sx, fx).
                table1.WriteSelectedRows(0, -1, sx, fx, cb); 
            }


            //付表枠            
            fx = fx - NewF(48.5f);            
            // fx moves down 48.5, which is the 44.5 summary plus a gap of 4. fWidth 656 equals
            // three header rows of 16 (48) plus 40 rows of 15.2 (608).
            var fWidth = NewF(656);                                 //付表枠縦幅            
            cb.Rectangle(sx, fx - fWidth, sWidth, fWidth);
            cb.Stroke();
            // This rule separates the two label rows from the unit row, 32 below the top.
            cb.MoveTo(sx, fx - NewF(32));
            cb.LineTo(sx + sWidth, fx - NewF(32));
            cb.Stroke();

            //付表：罫線
            float[] dWidthP = {  NewF(35), NewF(35),
                                        NewF(91), NewF(90), NewF(90),NewF(90), NewF(90),
                                        NewF(90),
                                        NewF(49)
                                      };

            // The first nine widths sum to 660, and the tenth column's 49 brings the total to 709.
            // Each rule marks a column's right edge, and the frame closes the last one.
            float haaLeft = sx;
            for (int i = 0; i < 9; i++)
            {
                haaLeft += dWidthP[i];
                cb.MoveTo(haaLeft, fx);
                cb.LineTo(haaLeft, fx - fWidth);
                cb.Stroke();
            }

            //付表テーブル
            
            PdfPTable table = new PdfPTable(10);
            table.TotalWidth = sWidth;
            // WriteSelectedRows needs TotalWidth; SetWidths only sets proportions.
            table.SetWidths(new int[] { 35, 35, 91, 90, 90, 90, 90, 90, 49, 49});

            // Each column's heading is split over two rows with the unit in the third. The fifth
            // label runs across both rows, so the line break falls inside its parentheses.
            string[,] items3 = new string[,]
            {
                {"経過","年齢","払込保険料","損金算入額","資産計上額","(損金算入額","実質負担額","解約返戻金","総","実質"},
                {"年数","","累計","累計","累計","×税率)累計","累計","","返戻率","返戻率"            },
                {"年"  ,"歳", "円","円","円","円","円","円","%","%"}
            };
                    
            //見出部
            for (int j = 0; j < 3; j++)
            {
                for (int i = 0; i < 10; i++)
                {
                    // These two cells are skipped because the row-spanning cells in the first row
                    // already cover them; adding them would push later cells out of place.
                    if(j == 1 && i == 1)
                    {
                        continue;         //年齢の1行目
                    }
                    if (j == 1 && i == 7)
                    {
                        continue;
                    }

                    PdfPCell celL = new PdfPCell(new Phrase(items3[j, i], aFont))
                    {
                        Border = 0,
                        PaddingBottom = 0
                    };

                if(j > 1)
                {                        
                    celL.HorizontalAlignment = Element.ALIGN_RIGHT;
                    celL.PaddingTop = 0;
                }
                else
                {
                    celL.HorizontalAlignment = Element.ALIGN_CENTER;
                    celL.PaddingTop = 1;
                }

                // Age and refund span two rows. Every other heading cell gets a minimum height of
                // 16, so the header totals 48.
                if ((j == 0 && i == 1) || (j == 0 && i == 7))
                {
                    celL.Rowspan = 2;
                }
                else
                {                    
                    celL.MinimumHeight = NewF(16f);
                }
                
                table.AddCell(celL);
                }
            }

            //表示行数は40行まで
            int maxI = pItems.Count;
            // Rows are capped at 40. With keiAge 40, years 1 to 40 (ages 41 to 80) are shown.
            if (maxI > 40)
            {
                maxI = 40;
            }

            for (int i = 1; i <= maxI; i++)
            {
                string[] sItems = new string[10];

                //経過年数
                sItems[0] = i.ToString();

                //歳
                sItems[1] = (i + keiAge).ToString();

                //払込保険料累計
                var amants = pItems[i - 1].Pei;
                // Row i reads index i-1 but is labelled age keiAge + i. Zero amounts print as
                // blank under "#,#".
                sItems[2] = amants.ToString("#,#");

                //損金算入額累計
                var yensoomu = pItems[i - 1].Son;
                sItems[3] = yensoomu.ToString("#,#");

                //資産計上金額
                var yenzei = amants - yensoomu;
                // Asset amount is premium minus deductible: 2,000,000 − 1,000,000 = 1,000,000.
                sItems[4] = yenzei.ToString("#,#");

                //節税額累計
                var ytax = pItems[i - 1].Zei;
                // This column shows the cumulative Zei, which is son × rate rounded per year.
                sItems[5] = ytax.ToString("#,#");

                //実質負担額
                var yjtu = pItems[i - 1].Jtu;
                sItems[6] = yjtu.ToString("#,#");

                //返戻金に数字があるとき
                if (i <= henItem.HenItems.Count)
                {
                    //解約返戻金
                    double ldam = henItem.HenItems[i - 1].H;
                    // Both rates are filled only when the refund is positive, and each is filled
                    // only when its own divisor is positive.
                    if (ldam > 0)
                    {
                        sItems[7] = ldam.ToString("#,#");

                        //総返戻率
                        if(amants > 0) {
                            var harritu = Math.Round(ldam * 100 / amants, 2, System.MidpointRounding.AwayFromZero);
                            sItems[8] = harritu.ToString("0.00");
                        }

                        //実質返戻率
                        if(yjtu > 0)
                        {
                            // Example: a refund of 1,800,000 against a net cost of 1,663,800 gives
                            // 108.19, while the overall rate against 2,000,000 paid is 90.00.
                            var hjritu = Math.Round(ldam * 100 / yjtu, 2, System.MidpointRounding.AwayFromZero);
                            sItems[9] = hjritu.ToString("0.00");
                        }
                    }                   
                }

                //セルを出力
                for (int j = 0; j < 10; j++)
                {
                    // Data rows are 15.2 high, which matches the 608 counted into fWidth for 40
                    // rows.
                    PdfPCell cel = new PdfPCell(new Phrase(sItems[j], dFont))
                    {
                        Border = 0,                        
                        PaddingTop = 0,
                        PaddingBottom = 0,
                        FixedHeight = NewF(15.2f)
                        
                    };
                    if(j < 2)
                    {
                        cel.HorizontalAlignment = Element.ALIGN_CENTER;
                    }
                    else
                    {
                        cel.HorizontalAlignment = Element.ALIGN_RIGHT;
                    }
                    table.AddCell(cel);
                }
            }

            // The detail table is written with its top-left corner at the lowered fx, inside the
            // frame and rules already drawn.
            table.WriteSelectedRows(0, -1, sx, fx, cb);

            //注意コメント
            cb.BeginText();
            cb.SetFontAndSize(MyFont.Gothic, 9);
            // The note is set in red, 16 below the frame bottom. Fill goes back to black after
            // EndText so that later drawing on the page is not red.
            cb.SetColorFill(new BaseColor(System.Drawing.Color.Red));
            heading = string.Format("※上記金額は、2019年法人税基本通達改正に基づいて計算しています。");
            cb.ShowTextAligned(Element.ALIGN_LEFT, heading, sx, fx - fWidth - NewF(16), 0);
            cb.EndText();
            cb.SetColorFill(new BaseColor(System.Drawing.Color.Black));
        }
        
        /// <summary>
        /// Every layout number is multiplied by 0.742, the same factor as on the refund-only page,
        /// so both pages share one scale.
        /// </summary>
        private float NewF(float f)
        {
            return f * 0.742f;
        }
    }
}

/*
 * Builds print fields from the plain-text copy of an order. Parse splits the text on two-character
 * whitespace runs and reads the pieces by position: six header fields first. Each later piece is
 * tested as a food line, then as the total, then as a remark. Foods collect in a private list that
 * Foods exposes read-only, and the private constructor makes Parse the only way to get an
 * instance.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace WpfClient.Modules.Meituan.Model
{
    /// <summary>
    /// 美团订单打印信息
    /// </summary>
    public class MeituanOrderPrintInfo
    {
        /// <summary>
        /// 下单时间
        /// </summary>
        public string OrderTimeFmt { get; set; }

        /// <summary>
        /// 第几单
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 店铺
        /// </summary>
        public string PoiName { get; set; }

        /// <summary>
        /// 顾客姓名
        /// </summary>
        public string RecipientName { get; set; }

        /// <summary>
        /// 顾客电话
        /// </summary>
        public string RecipientPhone { get; set; }

        /// <summary>
        /// 顾客地址
        /// </summary>
        public string RecipientAddress { get; set; }

        /// <summary>
        /// 美食
        /// </summary>
        public IEnumerable<MeituanCartFood> Foods { get { return _foods; } }

        readonly List<MeituanCartFood> _foods = new List<MeituanCartFood>();

        /// <summary>
        /// 交易后总价
        /// </summary>
        public double TotalAfter { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        private static readonly Regex DigitRegex = new Regex(@"\d+");

        /// <summary>
        /// Matches exactly two whitespace characters, so 'a   b' with three spaces splits into 'a'
        /// and ' b', and a single space never splits.
        /// </summary>
        private static readonly Regex SplitRegex = new Regex(@"\s{2}");

        /// <summary>
        /// The pattern has no anchors and a greedy name group: 'Big Rice 2份' gives the name 'Big
        /// Rice' and the count 2, and any text after 份 is ignored.
        /// </summary>
        private static readonly Regex FoodRegex = new Regex(@"(.+)\s(\d+)份");

        private MeituanOrderPrintInfo() { }

        public static MeituanOrderPrintInfo Parse(string s)
        {
            var info = new MeituanOrderPrintInfo();

            var arr = SplitRegex.Split(s);

            // Fewer than seven pieces returns null, so callers must check for it; exactly seven
            // pieces means one body piece.
            if (arr.Length >= 7)
            {
                info.OrderTimeFmt = arr[0];

                // For example, '#12' gives 12; a piece with no digits makes int.Parse throw
                // FormatException.
                info.Num = ExtarctDigit(arr[1]);

                info.PoiName = arr[2];

                info.RecipientName = arr[3];

                info.RecipientPhone = arr[4];

                info.RecipientAddress = arr[5];

                for (int i = 6; i < arr.Length; i++)
                {
                    string item = arr[i];

                    // The food test runs first, so a total or remark piece that contains a number
                    // followed by 份 is stored as a food.
                    var food = FoodRegex.Matches(item);

                    if (food.Count > 0)
                    {
                        var f = new MeituanCartFood()
                        {
                            FoodName = food[0].Groups[1].Value,
                            Count = int.Parse(food[0].Groups[2].Value),
                        };

                        info._foods.Add(f);
                    }
                    else
                        if (item.StartsWith("合计"))
                        {
                            // The first number, decimals included, is taken, so "合计 ¥23.5"
                            // yields 23.5.
                            info.TotalAfter = double.Parse(Regex.Match(item, @"\d+(\.\d+)?").Value, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            string title = "备注:";

                            int start = item.IndexOf(title);

                            if (start >= 0)
                            {
                                start += title.Length;

                                var end = item.LastIndexOf("(");

                                if (end == -1)
                                {
                                    end = item.Length;
                                }

                                // Keeps the text between the label and the last '(' anywhere in
                                // the piece, so '备注:less salt(x)' gives 'less salt'. A later
                                // remark piece overwrites this one, and a '(' that comes before
                                // the label makes Substring throw.
                                info.Remark = item.Substring(start, end - start);
                            }
                        }
                }

                return info;
            }

            return null;
        }

        static int ExtarctDigit(string s)
        {
            return int.Parse(DigitRegex.Match(s).Value);
        }
    }
}

/*
 * Serves a fixed table of 261 strings, numbered 0 through 260, from one shared UTF-8 byte array,
 * and decodes each string only the first time it is asked for. Each GetTextN getter reads its own
 * slot in CachedStrings. When that slot is still null, the getter calls Decode with its index, a
 * byte offset and a byte length. Decode turns that slice of EncodedData into a string, stores it
 * in the same slot and returns it. The two static arrays are the only shared state. For every
 * getter to succeed, CachedStrings needs at least 261 slots and EncodedData at least 24563 bytes.
 * The slices sit end to end: each one starts exactly where the previous one ends.
 */
using System.Runtime.InteropServices;

namespace TextResources
{
using System.Runtime.CompilerServices;
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]internal partial class StringResources {internal static byte[] EncodedData;internal static string[] CachedStrings;static string Decode(int index,int offset,int length){string text=System.Text.Encoding.UTF8.GetString(EncodedData,offset,length);CachedStrings[index]=text;return text;}public static string GetText0(){return CachedStrings[0]??Decode(0,0,34);}

/// <summary>
/// The slice starts at byte 34, which is GetText0's offset 0 plus its length 34, and covers 78
/// bytes, so it ends just before 112, where GetText2 begins. The third argument counts bytes, not
/// characters. The result has 78 characters only if every byte is ASCII; any multi-byte sequence
/// makes it shorter.
/// </summary>
public static string GetText1(){return CachedStrings[1]??Decode(1,34,78);}

/// <summary>
/// After the first call, later calls return the stored string straight from CachedStrings[2] and
/// never read EncodedData again. Encoding.UTF8.GetString never returns null, so once filled, the
/// slot stays filled unless the slot or the whole array is replaced.
/// </summary>
public static string GetText2(){return CachedStrings[2]??Decode(2,112,12);}

/// <summary>
/// If CachedStrings is null, reading slot 3 throws NullReferenceException before Decode runs. If
/// only EncodedData is null, Encoding.GetString throws ArgumentNullException, nothing is assigned,
/// and the slot stays null.
/// </summary>
public static string GetText3(){return CachedStrings[3]??Decode(3,124,16);}

/// <summary>
/// Layout check: 140 plus 47 gives 187, the offset GetText5 uses. Changing any length means
/// shifting every later offset by the same amount; otherwise neighbouring slices overlap or leave a
/// gap.
/// </summary>
public static string GetText4(){return CachedStrings[4]??Decode(4,140,47);}

/// <summary>
/// Covers bytes 187 through 259 inclusive; 187 + 73 = 260 is where GetText6 starts.
/// </summary>
public static string GetText5(){return CachedStrings[5]??Decode(5,187,73);}

/// <summary>
/// Covers bytes 260 to 287; 260 + 28 = 288, the start of GetText7.
/// </summary>
public static string GetText6(){return CachedStrings[6]??Decode(6,260,28);}

public static string GetText7(){return CachedStrings[7]??Decode(7,288,17);}

/// <summary>
/// A two-byte slice at 305 decodes to two characters if both bytes are single-byte code points, or
/// to one character if they form a two-byte sequence. Invalid bytes become U+FFFD, because
/// Encoding.UTF8 substitutes replacement characters instead of throwing.
/// </summary>
public static string GetText8(){return CachedStrings[8]??Decode(8,305,2);}

/// <summary>
/// 307 + 27 = 334, the offset GetText10 begins at.
/// </summary>
public static string GetText9(){return CachedStrings[9]??Decode(9,307,27);}

public static string GetText10(){return CachedStrings[10]??Decode(10,334,59);}

public static string GetText11(){return CachedStrings[11]??Decode(11,393,60);}

/// <summary>
/// Five bytes at 453 end at 457; the next slice, GetText13, begins at 458.
/// </summary>
public static string GetText12(){return CachedStrings[12]??Decode(12,453,5);}

/// <summary>
/// 458 + 106 = 564, where GetText14 starts.
/// </summary>
public static string GetText13(){return CachedStrings[13]??Decode(13,458,106);}

public static string GetText14(){return CachedStrings[14]??Decode(14,564,33);}

public static string GetText15(){return CachedStrings[15]??Decode(15,597,91);}

public static string GetText16(){return CachedStrings[16]??Decode(16,688,20);}

public static string GetText17(){return CachedStrings[17]??Decode(17,708,50);}

public static string GetText18(){return CachedStrings[18]??Decode(18,758,41);}

public static string GetText19(){return CachedStrings[19]??Decode(19,799,38);}

/// <summary>
/// A one-byte slice always yields a one-character string. A byte below 0x80 maps to that character,
/// and any other lone byte is an incomplete or invalid sequence and becomes U+FFFD.
/// </summary>
public static string GetText20(){return CachedStrings[20]??Decode(20,837,1);}

/// <summary>
/// The slices at 837 and 838 are decoded on their own. If those two bytes formed one two-byte
/// sequence, neither getter would return the combined character.
/// </summary>
public static string GetText21(){return CachedStrings[21]??Decode(21,838,1);}

public static string GetText22(){return CachedStrings[22]??Decode(22,839,9);}

public static string GetText23(){return CachedStrings[23]??Decode(23,848,11);}

/// <summary>
/// 236 bytes from 859 end at 1094, and GetText25 starts at 1095. The decoding cost of a long slice
/// is paid once per index, not once per call.
/// </summary>
public static string GetText24(){return CachedStrings[24]??Decode(24,859,236);}

/// <summary>
/// Nine bytes at 1095 end at 1103; 1104 is GetText26's offset.
/// </summary>
public static string GetText25(){return CachedStrings[25]??Decode(25,1095,9);}

public static string GetText26(){return CachedStrings[26]??Decode(26,1104,11);}

/// <summary>
/// 1115 + 234 = 1349, where GetText28 starts.
/// </summary>
public static string GetText27(){return CachedStrings[27]??Decode(27,1115,234);}

public static string GetText28(){return CachedStrings[28]??Decode(28,1349,9);}

public static string GetText29(){return CachedStrings[29]??Decode(29,1358,12);}

/// <summary>
/// No lock guards the read-then-store sequence. Two threads that both find slot 30 null will each
/// decode bytes 1370 to 1631 and each write a result. Both decode identical bytes the same way, so
/// the strings match in content, but the two callers of that first race may hold different string
/// instances.
/// </summary>
public static string GetText30(){return CachedStrings[30]??Decode(30,1370,262);}

public static string GetText31(){return CachedStrings[31]??Decode(31,1632,9);}

public static string GetText32(){return CachedStrings[32]??Decode(32,1641,12);}

public static string GetText33(){return CachedStrings[33]??Decode(33,1653,258);}

public static string GetText34(){return CachedStrings[34]??Decode(34,1911,9);}

public static string GetText35(){return CachedStrings[35]??Decode(35,1920,11);}

public static string GetText36(){return CachedStrings[36]??Decode(36,1931,310);}

public static string GetText37(){return CachedStrings[37]??Decode(37,2241,9);}

public static string GetText38(){return CachedStrings[38]??Decode(38,2250,11);}

public static string GetText39(){return CachedStrings[39]??Decode(39,2261,310);}

public static string GetText40(){return CachedStrings[40]??Decode(40,2571,9);}

public static string GetText41(){return CachedStrings[41]??Decode(41,2580,12);}

public static string GetText42(){return CachedStrings[42]??Decode(42,2592,310);}

public static string GetText43(){return CachedStrings[43]??Decode(43,2902,9);}

public static string GetText44(){return CachedStrings[44]??Decode(44,2911,12);}

/// <summary>
/// The slot read and the index passed to Decode are separate arguments that must agree. Here both
/// are 45, so the store lands where the next call looks. A different index would cache the text
/// under another getter's slot and leave slot 45 null, so every call would decode again.
/// </summary>
public static string GetText45(){return CachedStrings[45]??Decode(45,2923,358);}

/// <summary>
/// 3281 + 50 = 3331, the offset of GetText47.
/// </summary>
public static string GetText46(){return CachedStrings[46]??Decode(46,3281,50);}

public static string GetText47(){return CachedStrings[47]??Decode(47,3331,19);}

public static string GetText48(){return CachedStrings[48]??Decode(48,3350,358);}

public static string GetText49(){return CachedStrings[49]??Decode(49,3708,9);}

public static string GetText50(){return CachedStrings[50]??Decode(50,3717,12);}

public static string GetText51(){return CachedStrings[51]??Decode(51,3729,406);}

public static string GetText52(){return CachedStrings[52]??Decode(52,4135,32);}

public static string GetText53(){return CachedStrings[53]??Decode(53,4167,12);}

public static string GetText54(){return CachedStrings[54]??Decode(54,4179,406);}

public static string GetText55(){return CachedStrings[55]??Decode(55,4585,9);}

public static string GetText56(){return CachedStrings[56]??Decode(56,4594,12);}

public static string GetText57(){return CachedStrings[57]??Decode(57,4606,454);}

public static string GetText58(){return CachedStrings[58]??Decode(58,5060,50);}

public static string GetText59(){return CachedStrings[59]??Decode(59,5110,19);}

public static string GetText60(){return CachedStrings[60]??Decode(60,5129,454);}

public static string GetText61(){return CachedStrings[61]??Decode(61,5583,32);}

public static string GetText62(){return CachedStrings[62]??Decode(62,5615,12);}

/// <summary>
/// 5627 + 648 = 6275, the start of GetText64.
/// </summary>
public static string GetText63(){return CachedStrings[63]??Decode(63,5627,648);}

public static string GetText64(){return CachedStrings[64]??Decode(64,6275,32);}

public static string GetText65(){return CachedStrings[65]??Decode(65,6307,12);}

/// <summary>
/// At 864 bytes, from 6319 to 7182, this is the longest slice; GetText67 starts at 6319 + 864 =
/// 7183.
/// </summary>
public static string GetText66(){return CachedStrings[66]??Decode(66,6319,864);}

public static string GetText67(){return CachedStrings[67]??Decode(67,7183,16);}

public static string GetText68(){return CachedStrings[68]??Decode(68,7199,19);}

public static string GetText69(){return CachedStrings[69]??Decode(69,7218,358);}

public static string GetText70(){return CachedStrings[70]??Decode(70,7576,16);}

public static string GetText71(){return CachedStrings[71]??Decode(71,7592,19);}

public static string GetText72(){return CachedStrings[72]??Decode(72,7611,358);}

public static string GetText73(){return CachedStrings[73]??Decode(73,7969,16);}

public static string GetText74(){return CachedStrings[74]??Decode(74,7985,19);}

public static string GetText75(){return CachedStrings[75]??Decode(75,8004,426);}

/// <summary>
/// 8430 + 16 = 8446, where GetText77 begins.
/// </summary>
public static string GetText76(){return CachedStrings[76]??Decode(76,8430,16);}

public static string GetText77(){return CachedStrings[77]??Decode(77,8446,19);}

public static string GetText78(){return CachedStrings[78]??Decode(78,8465,426);}

public static string GetText79(){return CachedStrings[79]??Decode(79,8891,16);}

public static string GetText80(){return CachedStrings[80]??Decode(80,8907,19);}

public static string GetText81(){return CachedStrings[81]??Decode(81,8926,426);}

public static string GetText82(){return CachedStrings[82]??Decode(82,9352,9);}

public static string GetText83(){return CachedStrings[83]??Decode(83,9361,11);}

public static string GetText84(){return CachedStrings[84]??Decode(84,9372,248);}

public static string GetText85(){return CachedStrings[85]??Decode(85,9620,9);}

public static string GetText86(){return CachedStrings[86]??Decode(86,9629,11);}

public static string GetText87(){return CachedStrings[87]??Decode(87,9640,248);}

public static string GetText88(){return CachedStrings[88]??Decode(88,9888,9);}

public static string GetText89(){return CachedStrings[89]??Decode(89,9897,12);}

public static string GetText90(){return CachedStrings[90]??Decode(90,9909,288);}

public static string GetText91(){return CachedStrings[91]??Decode(91,10197,9);}

public static string GetText92(){return CachedStrings[92]??Decode(92,10206,12);}

public static string GetText93(){return CachedStrings[93]??Decode(93,10218,288);}

public static string GetText94(){return CachedStrings[94]??Decode(94,10506,22);}

public static string GetText95(){return CachedStrings[95]??Decode(95,10528,11);}

public static string GetText96(){return CachedStrings[96]??Decode(96,10539,328);}

public static string GetText97(){return CachedStrings[97]??Decode(97,10867,9);}

public static string GetText98(){return CachedStrings[98]??Decode(98,10876,11);}

public static string GetText99(){return CachedStrings[99]??Decode(99,10887,328);}

public static string GetText100(){return CachedStrings[100]??Decode(100,11215,22);}

/// <summary>
/// 11237 + 12 = 11249, the offset GetText102 uses.
/// </summary>
public static string GetText101(){return CachedStrings[101]??Decode(101,11237,12);}

public static string GetText102(){return CachedStrings[102]??Decode(102,11249,328);}

public static string GetText103(){return CachedStrings[103]??Decode(103,11577,9);}

public static string GetText104(){return CachedStrings[104]??Decode(104,11586,12);}

public static string GetText105(){return CachedStrings[105]??Decode(105,11598,352);}

public static string GetText106(){return CachedStrings[106]??Decode(106,11950,9);}

public static string GetText107(){return CachedStrings[107]??Decode(107,11959,12);}

public static string GetText108(){return CachedStrings[108]??Decode(108,11971,352);}

public static string GetText109(){return CachedStrings[109]??Decode(109,12323,22);}

public static string GetText110(){return CachedStrings[110]??Decode(110,12345,12);}

public static string GetText111(){return CachedStrings[111]??Decode(111,12357,402);}

public static string GetText112(){return CachedStrings[112]??Decode(112,12759,22);}

public static string GetText113(){return CachedStrings[113]??Decode(113,12781,12);}

public static string GetText114(){return CachedStrings[114]??Decode(114,12793,402);}

public static string GetText115(){return CachedStrings[115]??Decode(115,13195,9);}

public static string GetText116(){return CachedStrings[116]??Decode(116,13204,11);}

public static string GetText117(){return CachedStrings[117]??Decode(117,13215,404);}

public static string GetText118(){return CachedStrings[118]??Decode(118,13619,22);}

public static string GetText119(){return CachedStrings[119]??Decode(119,13641,12);}

/// <summary>
/// 13653 + 478 = 14131, the start of GetText121.
/// </summary>
public static string GetText120(){return CachedStrings[120]??Decode(120,13653,478);}

public static string GetText121(){return CachedStrings[121]??Decode(121,14131,22);}

public static string GetText122(){return CachedStrings[122]??Decode(122,14153,12);}

public static string GetText123(){return CachedStrings[123]??Decode(123,14165,478);}

public static string GetText124(){return CachedStrings[124]??Decode(124,14643,22);}

public static string GetText125(){return CachedStrings[125]??Decode(125,14665,12);}

public static string GetText126(){return CachedStrings[126]??Decode(126,14677,622);}

public static string GetText127(){return CachedStrings[127]??Decode(127,15299,22);}

public static string GetText128(){return CachedStrings[128]??Decode(128,15321,12);}

public static string GetText129(){return CachedStrings[129]??Decode(129,15333,624);}

public static string GetText130(){return CachedStrings[130]??Decode(130,15957,22);}

public static string GetText131(){return CachedStrings[131]??Decode(131,15979,12);}

/// <summary>
/// GetText132 and GetText135 both take 844 bytes, at 15991 and 16869. Equal lengths say nothing
/// about equal text: each getter decodes its own range and caches under its own slot.
/// </summary>
public static string GetText132(){return CachedStrings[132]??Decode(132,15991,844);}

public static string GetText133(){return CachedStrings[133]??Decode(133,16835,22);}

public static string GetText134(){return CachedStrings[134]??Decode(134,16857,12);}

public static string GetText135(){return CachedStrings[135]??Decode(135,16869,844);}

public static string GetText136(){return CachedStrings[136]??Decode(136,17713,16);}

public static string GetText137(){return CachedStrings[137]??Decode(137,17729,19);}

public static string GetText138(){return CachedStrings[138]??Decode(138,17748,342);}

public static string GetText139(){return CachedStrings[139]??Decode(139,18090,16);}

public static string GetText140(){return CachedStrings[140]??Decode(140,18106,19);}

public static string GetText141(){return CachedStrings[141]??Decode(141,18125,342);}

public static string GetText142(){return CachedStrings[142]??Decode(142,18467,16);}

public static string GetText143(){return CachedStrings[143]??Decode(143,18483,19);}

public static string GetText144(){return CachedStrings[144]??Decode(144,18502,342);}

public static string GetText145(){return CachedStrings[145]??Decode(145,18844,16);}

public static string GetText146(){return CachedStrings[146]??Decode(146,18860,20);}

public static string GetText147(){return CachedStrings[147]??Decode(147,18880,402);}

public static string GetText148(){return CachedStrings[148]??Decode(148,19282,16);}

public static string GetText149(){return CachedStrings[149]??Decode(149,19298,20);}

public static string GetText150(){return CachedStrings[150]??Decode(150,19318,402);}

public static string GetText151(){return CachedStrings[151]??Decode(151,19720,16);}

public static string GetText152(){return CachedStrings[152]??Decode(152,19736,20);}

public static string GetText153(){return CachedStrings[153]??Decode(153,19756,402);}

public static string GetText154(){return CachedStrings[154]??Decode(154,20158,16);}

public static string GetText155(){return CachedStrings[155]??Decode(155,20174,20);}

/// <summary>
/// 20194 + 554 = 20748, where GetText157 starts.
/// </summary>
public static string GetText156(){return CachedStrings[156]??Decode(156,20194,554);}

public static string GetText157(){return CachedStrings[157]??Decode(157,20748,16);}

public static string GetText158(){return CachedStrings[158]??Decode(158,20764,20);}

/// <summary>
/// 20784 + 644 = 21428, the offset of GetText160.
/// </summary>
public static string GetText159(){return CachedStrings[159]??Decode(159,20784,644);}

public static string GetText160(){return CachedStrings[160]??Decode(160,21428,15);}

public static string GetText161(){return CachedStrings[161]??Decode(161,21443,20);}

public static string GetText162(){return CachedStrings[162]??Decode(162,21463,310);}

public static string GetText163(){return CachedStrings[163]??Decode(163,21773,15);}

public static string GetText164(){return CachedStrings[164]??Decode(164,21788,20);}

public static string GetText165(){return CachedStrings[165]??Decode(165,21808,310);}

public static string GetText166(){return CachedStrings[166]??Decode(166,22118,15);}

public static string GetText167(){return CachedStrings[167]??Decode(167,22133,20);}

/// <summary>
/// 22153 + 454 = 22607, where GetText169 begins.
/// </summary>
public static string GetText168(){return CachedStrings[168]??Decode(168,22153,454);}

public static string GetText169(){return CachedStrings[169]??Decode(169,22607,15);}

public static string GetText170(){return CachedStrings[170]??Decode(170,22622,20);}

public static string GetText171(){return CachedStrings[171]??Decode(171,22642,454);}

public static string GetText172(){return CachedStrings[172]??Decode(172,23096,22);}

/// <summary>
/// Four bytes at 23118 can hold a single four-byte sequence. That decodes to a code point above
/// U+FFFF, stored as a surrogate pair, so the string's Length would be 2 even though it holds one
/// code point.
/// </summary>
public static string GetText173(){return CachedStrings[173]??Decode(173,23118,4);}

public static string GetText174(){return CachedStrings[174]??Decode(174,23122,8);}

public static string GetText175(){return CachedStrings[175]??Decode(175,23130,15);}

public static string GetText176(){return CachedStrings[176]??Decode(176,23145,25);}

public static string GetText177(){return CachedStrings[177]??Decode(177,23170,17);}

public static string GetText178(){return CachedStrings[178]??Decode(178,23187,21);}

public static string GetText179(){return CachedStrings[179]??Decode(179,23208,13);}

public static string GetText180(){return CachedStrings[180]??Decode(180,23221,22);}

public static string GetText181(){return CachedStrings[181]??Decode(181,23243,8);}

public static string GetText182(){return CachedStrings[182]??Decode(182,23251,27);}

public static string GetText183(){return CachedStrings[183]??Decode(183,23278,44);}

/// <summary>
/// Three bytes at 23322 can be up to three ASCII characters, or one character encoded as a
/// three-byte sequence; 23322 + 3 = 23325 starts GetText185.
/// </summary>
public static string GetText184(){return CachedStrings[184]??Decode(184,23322,3);}

public static string GetText185(){return CachedStrings[185]??Decode(185,23325,3);}

public static string GetText186(){return CachedStrings[186]??Decode(186,23328,5);}

public static string GetText187(){return CachedStrings[187]??Decode(187,23333,33);}

public static string GetText188(){return CachedStrings[188]??Decode(188,23366,13);}

public static string GetText189(){return CachedStrings[189]??Decode(189,23379,62);}

public static string GetText190(){return CachedStrings[190]??Decode(190,23441,54);}

/// <summary>
/// GetText191 through GetText194 step by 16 bytes: 23495, 23511, 23527 and 23543. GetText195 then
/// starts at 23559 with 20 bytes.
/// </summary>
public static string GetText191(){return CachedStrings[191]??Decode(191,23495,16);}

public static string GetText192(){return CachedStrings[192]??Decode(192,23511,16);}

public static string GetText193(){return CachedStrings[193]??Decode(193,23527,16);}

public static string GetText194(){return CachedStrings[194]??Decode(194,23543,16);}

public static string GetText195(){return CachedStrings[195]??Decode(195,23559,20);}

public static string GetText196(){return CachedStrings[196]??Decode(196,23579,16);}

public static string GetText197(){return CachedStrings[197]??Decode(197,23595,16);}

public static string GetText198(){return CachedStrings[198]??Decode(198,23611,16);}

public static string GetText199(){return CachedStrings[199]??Decode(199,23627,16);}

public static string GetText200(){return CachedStrings[200]??Decode(200,23643,20);}

public static string GetText201(){return CachedStrings[201]??Decode(201,23663,16);}

public static string GetText202(){return CachedStrings[202]??Decode(202,23679,16);}

public static string GetText203(){return CachedStrings[203]??Decode(203,23695,16);}

public static string GetText204(){return CachedStrings[204]??Decode(204,23711,16);}

public static string GetText205(){return CachedStrings[205]??Decode(205,23727,20);}

public static string GetText206(){return CachedStrings[206]??Decode(206,23747,13);}

/// <summary>
/// 23760 + 14 = 23774, where GetText208 starts.
/// </summary>
public static string GetText207(){return CachedStrings[207]??Decode(207,23760,14);}

public static string GetText208(){return CachedStrings[208]??Decode(208,23774,14);}

public static string GetText209(){return CachedStrings[209]??Decode(209,23788,13);}

public static string GetText210(){return CachedStrings[210]??Decode(210,23801,12);}

public static string GetText211(){return CachedStrings[211]??Decode(211,23813,20);}

public static string GetText212(){return CachedStrings[212]??Decode(212,23833,20);}

/// <summary>
/// Four bytes from 23853 end at 23856; GetText214 follows at 23857.
/// </summary>
public static string GetText213(){return CachedStrings[213]??Decode(213,23853,4);}

public static string GetText214(){return CachedStrings[214]??Decode(214,23857,7);}

public static string GetText215(){return CachedStrings[215]??Decode(215,23864,7);}

public static string GetText216(){return CachedStrings[216]??Decode(216,23871,7);}

public static string GetText217(){return CachedStrings[217]??Decode(217,23878,7);}

/// <summary>
/// 23885 + 3 = 23888, the start of GetText219.
/// </summary>
public static string GetText218(){return CachedStrings[218]??Decode(218,23885,3);}

public static string GetText219(){return CachedStrings[219]??Decode(219,23888,9);}

public static string GetText220(){return CachedStrings[220]??Decode(220,23897,8);}

public static string GetText221(){return CachedStrings[221]??Decode(221,23905,14);}

public static string GetText222(){return CachedStrings[222]??Decode(222,23919,9);}

public static string GetText223(){return CachedStrings[223]??Decode(223,23928,11);}

public static string GetText224(){return CachedStrings[224]??Decode(224,23939,11);}

public static string GetText225(){return CachedStrings[225]??Decode(225,23950,8);}

public static string GetText226(){return CachedStrings[226]??Decode(226,23958,14);}

/// <summary>
/// 56 bytes from 23972 end at 24027, and GetText228 begins at 24028.
/// </summary>
public static string GetText227(){return CachedStrings[227]??Decode(227,23972,56);}

public static string GetText228(){return CachedStrings[228]??Decode(228,24028,43);}

public static string GetText229(){return CachedStrings[229]??Decode(229,24071,42);}

public static string GetText230(){return CachedStrings[230]??Decode(230,24113,24);}

/// <summary>
/// 24137 + 15 = 24152, the offset of GetText232.
/// </summary>
public static string GetText231(){return CachedStrings[231]??Decode(231,24137,15);}

public static string GetText232(){return CachedStrings[232]??Decode(232,24152,17);}

public static string GetText233(){return CachedStrings[233]??Decode(233,24169,17);}

public static string GetText234(){return CachedStrings[234]??Decode(234,24186,17);}

public static string GetText235(){return CachedStrings[235]??Decode(235,24203,17);}

public static string GetText236(){return CachedStrings[236]??Decode(236,24220,13);}

public static string GetText237(){return CachedStrings[237]??Decode(237,24233,15);}

public static string GetText238(){return CachedStrings[238]??Decode(238,24248,13);}

/// <summary>
/// 24261 + 12 = 24273, where GetText240 starts.
/// </summary>
public static string GetText239(){return CachedStrings[239]??Decode(239,24261,12);}

public static string GetText240(){return CachedStrings[240]??Decode(240,24273,13);}

public static string GetText241(){return CachedStrings[241]??Decode(241,24286,15);}

public static string GetText242(){return CachedStrings[242]??Decode(242,24301,15);}

public static string GetText243(){return CachedStrings[243]??Decode(243,24316,15);}

public static string GetText244(){return CachedStrings[244]??Decode(244,24331,15);}

public static string GetText245(){return CachedStrings[245]??Decode(245,24346,6);}

/// <summary>
/// 24352 + 23 = 24375, the start of GetText247.
/// </summary>
public static string GetText246(){return CachedStrings[246]??Decode(246,24352,23);}

public static string GetText247(){return CachedStrings[247]??Decode(247,24375,25);}

public static string GetText248(){return CachedStrings[248]??Decode(248,24400,25);}

public static string GetText249(){return CachedStrings[249]??Decode(249,24425,25);}

public static string GetText250(){return CachedStrings[250]??Decode(250,24450,25);}

/// <summary>
/// Begins a run of four six-byte slices at 24475, 24481, 24487 and 24493; GetText255 follows at
/// 24499.
/// </summary>
public static string GetText251(){return CachedStrings[251]??Decode(251,24475,6);}

public static string GetText252(){return CachedStrings[252]??Decode(252,24481,6);}

public static string GetText253(){return CachedStrings[253]??Decode(253,24487,6);}

public static string GetText254(){return CachedStrings[254]??Decode(254,24493,6);}

/// <summary>
/// 24499 + 5 = 24504, where GetText256 begins.
/// </summary>
public static string GetText255(){return CachedStrings[255]??Decode(255,24499,5);}

/// <summary>
/// 24504 + 43 = 24547, the offset of GetText257.
/// </summary>
public static string GetText256(){return CachedStrings[256]??Decode(256,24504,43);}

public static string GetText257(){return CachedStrings[257]??Decode(257,24547,7);}

public static string GetText258(){return CachedStrings[258]??Decode(258,24554,3);}

public static string GetText259(){return CachedStrings[259]??Decode(259,24557,3);}

/// <summary>
/// This is the last slice: 24560 + 3 = 24563, the smallest EncodedData length for which this call
/// succeeds. With a shorter array, Encoding.GetString throws ArgumentOutOfRangeException before the
/// store, so slot 260 stays null and the next call tries again.
/// </summary>
public static string GetText260(){return CachedStrings[260]??Decode(260,24560,3);}}}

/// <summary>
/// Holds string keys for items in four categories, grouped by prefix under a comment naming each
/// category, plus an ItemType enum listing those categories. The string fields are const, so the
/// compiler copies their values into the code that uses them, and changing a value means rebuilding
/// that code. Nothing here ties a key to its category except its prefix and where it is declared.
/// </summary>
public class Values
{
	/// <summary>
	/// The numbers 0 to 3 match the type_0 to type_3 strings, and each member name is spelled like
	/// its string, so ItemType.wuqi casts to 3 and its ToString() gives "wuqi", the same text as
	/// type_3.
	/// </summary>
	public enum ItemType
	{
		cheshen=0,
		luntai=1,
		peijian=2,
		wuqi=3
	}
	
	
	public const string type_0="cheshen";
	
	public const string type_1="luntai";
	
	public const string type_2="peijian";
	
	public const string type_3="wuqi";

// cheshen type 0

	public const string cheShen_tanKe_1="cheShen_tanKe_1";
	public const string cheShen_feiJi_1="cheShen_feiJi_1";
	public const string cheShen_xieShi_1="cheShen_xieShi_1";
	public const string cheShen_chanChe_1="cheShen_chanChe_1";
	public const string cheShen_taiTan_1="cheShen_taiTan_1";


// luntai type 1
	public const string lunTai_lvDai_1="lunTai_lvDai_1";
	public const string lunTai_xiaoLunTai_1="lunTai_xiaoLunTai_1";
	public const string lunTai_daLunTai_1="lunTai_daLunTai_1";
	

// peijian type 2
	
	public const string peiJian_chanZi_1="peiJian_chanZi_1";
	public const string peiJian_jiXieZhua_1="peiJian_jiXieZhua_1";
	public const string peiJian_qiZhongQi_1="peiJian_qiZhongQi_1";
	public const string peiJian_tanSheQi_1="peiJian_tanSheQi_1";
	public const string peiJian_tuiJinQi_1="peiJian_tuiJinQi_1";


// wuqi type 3
	public const string wuQi_changMao_1="wuQi_changMao_1";
	public const string wuQi_daFeiBiao_1="wuQi_daFeiBiao_1";
	public const string wuQi_dianCiPao_1="wuQi_dianCiPao_1";
	public const string wuQi_dianZhuan_1="wuQi_dianZhuan_1";
	public const string wuQi_genZhongDaoDan_1="wuQi_genZhongDaoDan_1";
	public const string wuQi_huoYanQiang_1="wuQi_huoYanQiang_1";
	public const string wuQi_jiaTeLin_1="wuQi_jiaTeLin_1";
	public const string wuQi_jiXieQuan_1="wuQi_jiXieQuan_1";
	public const string wuQi_xiaoFeiBiao_1="wuQi_xiaoFeiBiao_1";

	public const string wuQi_yuanJu_1="wuQI_yuanJu_1";
	public const string wuQi_duanJu_1="wuQi_duanJu_1";
	public const string wuQi_changJu_1="wuQi_changJu_1";
	public const string wuQi_zaChui_1="wuQi_zaChui_1";
	public const string wuQi_lunChui_1="wuQi_lunChui_1";
	public const string wuQi_jiaNongPao_1="wuQi_jiaNongPao_1";
	public const string wuQi_buLeiQi_1="wuQi_buLeiQi_1";
	
//子弹
	public const string ziDan_jiaNongPao_1="ziDan_jiaNongPao_1";
	public const string ziDan_jiaTeLin_1="ziDan_jiaTeLin_1";
	public const string ziDan_genZhongDaoDan_1="ziDan_genZhongDaoDan_1";
	public const string ziDan_huoYanQiang_1="ziDan_huoYanQiang_1";
	public const string ziDan_dianCiPao_1="ziDan_dianCiPao_1";
	public const string ziDan_daFeiBiao_1="ziDan_daFeiBiao_1";
	public const string ziDan_xiaoFeiBiao_1="ziDan_xiaoFeiBiao_1";
	public const string ziDan_buLeiQi_1="ziDan_buLeiQi_1";
	
	

}

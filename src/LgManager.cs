/*
 * Chinese display text comes from a table keyed by id, from arrays indexed by enum or level
 * values, and from switches over item indexes. GetLgById falls back to a visible placeholder
 * instead of failing. The money helpers turn a number into Chinese place units, one per power of
 * ten thousand. Shop, car, beach and event data are rebuilt on each call, so callers get fresh
 * objects. RandomPerSonName combines a random surname with a random title using Unity's random
 * generator.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 游戏文本管理
/// </summary>
public static class LgManager
{
    //文本表，{n}由调用者用string.Format填入
    private static readonly Dictionary<int, string> lgList = new Dictionary<int, string>()
    {
        { 19, "金钱" },
        { 34, "确定" },
        { 35, "取消" },
        { 46, "{0}：{1}" },
        { 64, "提示" },
        { 69, "金钱不足！" },
        { 112, "声望" },
        { 124, "看广告领取" },
        { 125, "获得{0}" },
        { 134, "声望+{0}" },
        { 145, "要求" },
        { 147, "成就" },
        { 148, "已完成" },
        { 150, "进度" },
        { 156, "观看一段广告即可修改名字" },
        { 157, "修改名字" },
        { 158, "请输入新的名字" },
        { 162, "从一家小餐馆起步，研发八大菜系的菜谱，一步步打造属于你的餐饮帝国！" },
        { 174, "声望{0}" },
        { 246, "看广告一键升级" },
        { 253, "价格" },
        { 254, "购买" },
        { 255, "豪车：{0}/{1}" },
        { 256, "沙滩：{0}/{1}" },
        { 257, "成功购买{0}！" },
        { 258, "已拥有" },
        { 261, "请输入不低于最低金额的赌注" },
        { 262, "点数：{0}" },
        { 263, "恭喜你赢了{0}！" },
        { 264, "很遗憾，你输了{0}" },
        { 265, "无法获取网络时间，请检查网络连接" },
        { 266, "重试" },
        { 267, "升级" },
        { 268, "升级{0}需要花费{1}，耗时{2}。\n观看广告可减少{3}%的时间，只需{4}。" },
        { 269, "看广告加速" },
        { 270, "升级" },
        { 272, "升级中" },
        { 273, "解锁{0}" },
        { 274, "双倍收益" },
        { 275, "观看一段广告，即可获得1小时双倍收益" },
        { 276, "双倍加速" },
        { 277, "双倍加速中" },
        { 278, "{0}. {1}达到Lv.{2}" },
        { 279, "奖励：收益x{0}" },
        { 280, "{0}. 资产达到{1}" },
        { 281, "离线期间以{0}%的效率为你赚取了{1}\n观看广告可再领取一份" },
        { 282, "离线收益" },
        { 284, "声望：{0}" },
        { 285, "收益加成：{0}" },
        { 286, "开始" },
        { 287, "活动进行中" },
        { 288, "举办活动需要花费{0}，耗时{1}。\n观看广告可减少{2}%的时间，只需{3}。" },
        { 289, "普通开始" },
        { 290, "看广告" },
        { 291, "上次活动获得了{0}点声望" },
        { 292, "已领取{0}的奖励" },
        { 293, "奖励：{0}" },
        { 294, "钻石" },
        { 295, "升级啦" },
        { 296, "恭喜晋升为{0}，奖励{1}" },
        { 297, "{0}. 声望达到{1}" },
        { 298, "钻石：{0}" },
        { 299, "钻石不足！" },
        { 300, "购买成功，收益加成永久生效" },
        { 301, "获得{0}" },
        { 302, "有{0}%的概率获得{1}~{2}颗钻石" },
        { 304, "挂机期间可获得{0}%的收益" },
        { 307, "{0}秒后退出游戏" },
        { 308, "广告挂机期间以{0}%的效率为你赚取了{1}\n观看广告可再领取一份" },
        { 309, "看广告再领一份" },
        { 310, "离线收益已再次领取" },
        { 311, "签到成功" },
        { 312, "签到成功，获得广告额外奖励" },
        { 313, "升级{0}需要花费{1}，耗时{2}。" },
        { 314, "当前不是正式版本，请下载正式版，或加入QQ群{0}获取" },
        { 315, "前往下载" },
        { 316, "警告" },
        { 317, "一键升级" },
        { 318, "观看一段广告，所有菜系一键升级，升级时间减少{0}%" },
        { 319, "广告：{0}" },
        { 320, "{0}，价格{1}元。\n请加入QQ群{2}，凭下方识别码获取激活码" },
        { 321, "{0}已激活" },
        { 323, "收益" },
        { 324, "是否花费{1}提升{0}的收益等级？" },
        { 325, "{0}菜谱" },
        { 326, "{0}达到Lv.{1}后解锁" },
        { 327, "的餐厅" },
        { 328, "广告没有看完，无法获得奖励" },
        { 329, "菜谱收益x{0}" },
        { 330, "收益等级提升成功" },
        { 394, "广告时间太短，无法获得奖励" },
    };

    //获取文本
    public static string GetLgById(int id)
    {
        string str;
        if (lgList.TryGetValue(id, out str))
        {
            return str;
        }
        // A missing id gives, for example, 999 → "lg999", so absent text shows up on screen
        // instead of throwing.
        return "lg" + id;
    }

    //获取菜系名
    public static string GetProduceName(ProduceType type)
    {
        string[] names = { "鲁菜", "川菜", "粤菜", "苏菜", "闽菜", "浙菜", "湘菜", "徽菜" };
        // Values outside 0–7 throw IndexOutOfRangeException.
        return names[(int)type];
    }

    //获取成就名，等级类{0}为等级称号，声望和改名类{0}为序号
    public static string GetChenhgJiuName(ChengJiuType type)
    {
        string[] names =
        {
            "晋升{0}", "晋升{0}", "晋升{0}", "晋升{0}", "晋升{0}",
            "晋升{0}", "晋升{0}", "晋升{0}", "晋升{0}", "晋升{0}",
            "初看广告", "广告常客", "广告达人", "广告狂人", "六六大顺", "八方来财", "一生一世",
            "声望勋章No.{0}", "声望勋章No.{0}", "声望勋章No.{0}", "声望勋章No.{0}", "声望勋章No.{0}",
            "改名达人No.{0}", "改名达人No.{0}", "改名达人No.{0}", "改名达人No.{0}", "改名达人No.{0}",
            "豪车收藏家", "沙滩之主", "成就大师",
        };
        // The array holds 30 names, indexed by the enum's numeric value, so its order must follow
        // ChengJiuType's values.
        return names[(int)type];
    }

    //获取成就要求，等级类{0}为等级称号，其他{0}为目标值
    public static string GetChenhgJiuDes(ChengJiuType type)
    {
        int index = (int)type;
        // These cut-offs assume each category's values are contiguous and ascending. Anything
        // after editname_4 that is neither car nor shatan gets the final text.
        if (index <= (int)ChengJiuType.ChengJiuType_PersonalLvl_10)
        {
            return "个人等级达到{0}";
        }
        if (index <= (int)ChengJiuType.ChengJiuType_playads_6)
        {
            return "累计观看广告{0}次";
        }
        if (index <= (int)ChengJiuType.ChengJiuType_sw_4)
        {
            return "声望达到{0}";
        }
        if (index <= (int)ChengJiuType.ChengJiuType_editname_4)
        {
            return "累计修改名字{0}次";
        }
        switch (type)
        {
            case ChengJiuType.ChengJiuType_car:
                return "拥有全部{0}辆豪车";
            case ChengJiuType.ChengJiuType_shatan:
                return "拥有全部{0}片沙滩";
        }
        return "集齐所有成就，登顶第{0}名";
    }

    //获取等级称号
    public static string GetPeoChengHao(int lvl)
    {
        string[] names =
        {
            "路边摊主", "小吃店老板", "餐馆老板", "酒楼掌柜", "连锁店老板", "餐饮新贵",
            "美食大亨", "餐饮集团总裁", "行业巨头", "餐饮帝王", "传奇食神",
        };
        // Eleven titles cover levels 0–10; any other level throws.
        return names[lvl];
    }

    //获取等级显示，如 Lv.3 酒楼掌柜
    public static string GetPersonalLvlStr(int lvl)
    {
        // For example, level 0 gives "Lv.0 路边摊主".
        return string.Format("Lv.{0} {1}", lvl, GetPeoChengHao(lvl));
    }

    //获取等级称号，用在成就和升级提示里
    public static string GetPersonalLvlStr2(int lvl)
    {
        return string.Format("「{0}」", GetPeoChengHao(lvl));
    }

    //大单位，每个相差一万倍（兆有百万和万亿两种意思，用万亿代替）
    private static readonly string[] bigUnits = { "", "万", "亿", "万亿", "京", "垓", "秭", "穰", "沟", "涧", "正", "载", "极" };
    /// <summary>
    /// These name the position within a group of four digits, from ones to thousands.
    /// </summary>
    private static readonly string[] smallUnits = { "", "十", "百", "千" };

    //获取10的n次方的单位名，超过千极用 ×10^n
    public static string GetMoneyUnit(int n)
    {
        if (n <= 0)
        {
            return string.Empty;
        }
        // For example, n = 9 gives big = 2 (亿) and 9 % 4 = 1 (十), so the result is "十亿". The last
        // named unit is n = 51, "千极"; from n = 52 on, the result is "×10^n".
        int big = n / 4;
        if (big >= bigUnits.Length)
        {
            return string.Format("×10^{0}", n);
        }
        return smallUnits[n % 4] + bigUnits[big];
    }

    //获取金钱显示，如 ¥1,234,567
    public static string GetMoneyStr(long money)
    {
        return GlobaleData.MoneySplit(money.ToString());
    }

    //获取大单位金钱显示，如 11亿、3.5万
    public static string GetMoneyStr2(long money)
    {
        // Decimal holds every long exactly, including long.MinValue once negated, so the divisions
        // below do not lose digits the way double would.
        decimal value = money;
        string sign = string.Empty;
        if (value < 0)
        {
            sign = "-";
            value = -value;
        }
        int big = 0;
        // For example, 1,100,000,000 → 110,000 → 11 with big = 2, giving "11亿". A long tops out
        // near 922京, so the unit cap is never reached.
        while (value >= 10000 && big < bigUnits.Length - 1)
        {
            value = value / 10000;
            big++;
        }
        //保留两位小数，不进位
        value = decimal.Floor(value * 100) / 100;
        return sign + value.ToString("0.##", CultureInfo.InvariantCulture) + bigUnits[big];
    }

    //获取广告没有播放的提示
    public static string GetPlayAdsLog(AdsState state)
    {
        switch (state)
        {
            case AdsState.AdsState_loadError:
                return "暂时没有可播放的广告，请稍后再试";
            case AdsState.AdsState_playError:
                return "广告播放失败，请稍后再试";
            case AdsState.AdsState_close:
                return "广告已关闭，未获得奖励";
        }
        // Every other state, including any not listed, gets the generic message.
        return "广告未能播放";
    }

    //商店物品：标题({0}为数量)，类型(0钻石 1声望 2免广告)，数量，价格(元)
    private static readonly BuyCellInfo[] buyList =
    {
        new BuyCellInfo("{0}钻石", 0, 60, 6),
        new BuyCellInfo("{0}钻石", 0, 330, 30),
        new BuyCellInfo("{0}钻石", 0, 1180, 98),
        new BuyCellInfo("{0}声望", 1, 1000, 12),
        new BuyCellInfo("{0}声望", 1, 5000, 50),
        new BuyCellInfo("免广告特权x{0}", 2, 1, 18),
    };

    //获取商店物品数量
    public static int GetBuyCellSize()
    {
        return buyList.Length;
    }

    //获取商店物品
    public static BuyCellInfo GetBuyCellInfo(int index)
    {
        // The index is not checked; values outside 0–5 throw.
        return buyList[index];
    }

    //获取豪车信息，价格单位为亿
    public static CarCell GetCarInfo(int index)
    {
        switch (index)
        {
            case 0: return new CarCell("追风者", 1, "入门跑车，开出去倍有面子");
            case 1: return new CarCell("银色闪电", 3, "线条流畅，起步飞快");
            case 2: return new CarCell("红焰跑车", 8, "一身火红，回头率极高");
            case 3: return new CarCell("黑曜轿跑", 20, "低调稳重，老板们的最爱");
            case 4: return new CarCell("雷霆越野", 50, "上山下海，无所不能");
            case 5: return new CarCell("星辰敞篷", 120, "打开车顶，满天星光");
            case 6: return new CarCell("极光超跑", 300, "全球限量，一车难求");
            case 7: return new CarCell("烈焰战神", 800, "轰鸣声响彻整条街道");
            case 8: return new CarCell("苍穹之翼", 2000, "据说开快了能飞起来");
            case 9: return new CarCell("龙腾典藏版", 5000, "纯手工打造，镶金嵌玉");
            // Every index other than 0–9, including negative ones, gets the last and most
            // expensive car.
            default: return new CarCell("帝王金冠", 10000, "独一无二，豪车中的王者");
        }
    }

    //获取沙滩信息，价格单位为亿
    public static ShaTanCell GetShaTaninfo(int index)
    {
        switch (index)
        {
            case 0: return new ShaTanCell("金沙湾", 10, "细软金沙，适合晒太阳");
            case 1: return new ShaTanCell("椰林海滩", 30, "椰风阵阵，清凉一夏");
            case 2: return new ShaTanCell("月牙湾", 80, "弯弯的海湾像一轮新月");
            case 3: return new ShaTanCell("蓝海岸", 200, "海水湛蓝，清澈见底");
            case 4: return new ShaTanCell("珊瑚礁海滩", 500, "潜水就能看见五彩珊瑚");
            case 5: return new ShaTanCell("白沙岛", 1500, "整座小岛都属于你");
            case 6: return new ShaTanCell("落日海湾", 4000, "看得到最美的日落");
            case 7: return new ShaTanCell("翡翠海岸", 10000, "海水像翡翠一样碧绿");
            case 8: return new ShaTanCell("天堂岛", 30000, "人间天堂，度假胜地");
            // Every index other than 0–8 falls through to the last beach.
            default: return new ShaTanCell("梦幻群岛", 100000, "一整片群岛，富豪的终极梦想");
        }
    }

    //获取钻石商店物品名
    public static string GetZhuanShiCostName(int index)
    {
        string[] names = { "小钱袋", "大钱袋", "聚宝盆", "星级大厨", "金字招牌", "御赐牌匾" };
        return names[index];
    }

    //获取钻石商店物品说明，0-2为{0}小时收益，3-5为永久加成{0}倍基础收益
    public static string GetZhuanShiCostDes(int index)
    {
        // Negative indexes also get the hourly text.
        if (index <= 2)
        {
            return "立即获得{0}小时的收益";
        }
        return "永久额外获得{0}倍基础收益";
    }

    //获取事件说明
    public static string GetEventDes(int index)
    {
        switch (index)
        {
            case 6: return "一位知名美食评论家光临餐厅，对菜品赞不绝口！";
            case 7: return "一个旅行团包下了整个餐厅！";
            case 8: return "一对新人在餐厅举办婚宴，宾客满堂！";
            case 9: return "电视台美食节目来店拍摄，餐厅一夜爆红！";
            case 10: return "附近的公司包下餐厅举办年会！";
            case 11: return "一位神秘富商点了一桌满汉全席！";
            case 12: return "招牌菜在美食节上拔得头筹，订单源源不断！";
        }
        // Only indexes 6–12 have their own text; all others share this one.
        return "今天生意兴隆，客人络绎不绝！";
    }

    //随机名字
    public static string RandomPerSonName()
    {
        string[] firstNames = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "林", "孙" };
        string[] lastNames = { "大厨", "掌柜", "小二", "富贵", "发财", "满仓", "美味", "金勺", "大福", "小宝", "多多", "旺财" };
        // Range with int arguments excludes the maximum, so every entry can be drawn, giving 12 ×
        // 12 = 144 possible names.
        string first = firstNames[UnityEngine.Random.Range(0, firstNames.Length)];
        string last = lastNames[UnityEngine.Random.Range(0, lastNames.Length)];
        return first + last;
    }

    //获取QQ群
    public static string GetJoinQQStr()
    {
        return "QQ群：" + GlobaleData.GetQQString();
    }
}

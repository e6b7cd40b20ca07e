using System;
using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 语言类型
    /// </summary>
    [System.Serializable]
    public enum LanguageType
    {
        /// <summary>
        /// Declared first but not the default. default(LanguageType) is zs (0), so an unset field
        /// reads as Simplified Chinese. 32766 stays outside the 0–380 step-of-ten range used by
        /// real languages.
        /// </summary>
        undefined = 32766,
        /// <summary>
        /// 中文简体
        /// </summary>
        zs = 0,

        /// <summary>
        /// 英文
        /// </summary>
        en = 10,

        /// <summary>
        /// 中文繁体
        /// </summary>
        zt = 20,

        /// <summary>
        /// Russian
        /// </summary>
        ru = 30,

        /// <summary>
        /// Japanese
        /// </summary>
        ja = 40,

        /// <summary>
        /// Korean
        /// </summary>
        ko = 50,

        /// <summary>
        /// French
        /// </summary>
        fr = 60,

        /// <summary>
        /// German
        /// </summary>
        de = 70,

        /// <summary>
        /// Spanish
        /// </summary>
        es = 80,

        /// <summary>
        /// Portuguese
        /// </summary>
        pt = 90,

        /// <summary>
        /// Arabic
        /// </summary>
        ar = 100,

        /// <summary>
        /// Italian
        /// </summary>
        it = 110,

        /// <summary>
        /// Thai
        /// </summary>
        th = 120,

        /// <summary>
        /// Vietnamese
        /// </summary>
        vi = 130,

        /// <summary>
        /// 老挝语
        /// </summary>
        lo = 140,

        /// <summary>
        /// Finnish
        /// </summary>
        fi = 150,

        /// <summary>
        /// Malay
        /// </summary>
        ms = 160,

        /// <summary>
        /// Turkish
        /// </summary>
        tr = 170,

        /// <summary>
        /// Indonesian
        /// </summary>
        id = 180,

        /// <summary>
        /// Hebrew
        /// </summary>
        he = 190,

        /// <summary>
        /// Polish
        /// </summary>
        pl = 200,

        /// <summary>
        /// Dutch
        /// </summary>
        nl = 210,

        /// <summary>
        /// Norwegian
        /// </summary>
        no = 220,

        /// <summary>
        /// Czech
        /// </summary>
        cs = 230,

        /// <summary>
        /// Danish
        /// </summary>
        da = 240,

        /// <summary>
        /// Bulgarian
        /// </summary>
        bg = 250,

        /// <summary>
        /// 波斯语
        /// </summary>
        fa = 260,

        /// <summary>
        /// 维吾尔语
        /// </summary>
        ug = 270,

        /// <summary>
        /// 藏语
        /// </summary>
        bo = 280,

        /// <summary>
        /// 蒙文
        /// </summary>
        mn = 290,

        /// <summary>
        /// 彝文
        /// </summary>
        ii = 300,

        /// <summary>
        /// 缅甸文
        /// </summary>
        my = 310,

        /// <summary>
        /// 塞尔维亚语
        /// </summary>
        sr = 320,

        /// <summary>
        /// 印地语
        /// </summary>
        hi = 330,

        /// <summary>
        /// 高棉语
        /// </summary>
        km = 340,

        /// <summary>
        /// 泰米尔语
        /// </summary>
        ta = 350,

        /// <summary>
        /// 白俄罗斯语
        /// </summary>
        be = 360,

        /// <summary>
        /// 希腊语
        /// </summary>
        el = 370,

        /// <summary>
        /// 乌尔都语
        /// </summary>
        ur = 380
    }
    /// <summary>
    /// 接入平台类型
    /// </summary>
    public enum AccessPlatformType
    {
        /// <summary>
        /// No 0 member, so an unset value names no platform.
        /// </summary>
        PC = 1,
        Web = 2
    }

    /// <summary>
    /// 操作日志类型,枚举政策（百位：操作日志类型，千、万位：具体操作）
    /// </summary>
    public enum UserOperationLogType
    {
        #region 用户操作
        /// <summary>
        /// Value is group × 1000 + code. Login, Translation and InstantChat use groups 100, 200 and
        /// 300 with code 0, so Translation = 200000.
        /// </summary>
        Login = 100 * 1000,
        #endregion

        #region 翻译操作
        Translation = 200 * 1000,
        #endregion

        #region 沟通工具
        InstantChat = 300 * 1000,
        #endregion

        #region 组织机构管理操作
        /// <summary>
        /// Management actions use group 400. The hundreds digit of the code picks the area (1
        /// organization, 2 user, 3 role, 4 dongle, 5 recharge) and the last two digits pick the
        /// action, so EditOrganization = 400101.
        /// </summary>
        AddOrganization = 400 * 1000 + 100,
        EditOrganization = 400 * 1000 + 101,
        DeleteOrganization = 400 * 1000 + 102,
        AddMachineCode = 400 * 1000 + 103,
        #endregion

        #region 用户管理操作
        /// <summary>
        /// User actions run 400200–400209. A new user action takes 400210 to stay in this area.
        /// </summary>
        AddUser = 400 * 1000 + 200,
        EditUser = 400 * 1000 + 201,
        DeleteUser = 400 * 1000 + 202,
        UserConfiguration = 400 * 1000 + 203,
        ResetUserPassWord = 400 * 1000 + 204,
        RemoveBound = 400 * 1000 + 205,
        Forbidden = 400 * 1000 + 206,
        RemoveForbidden = 400 * 1000 + 207,
        WordDistribution = 400 * 1000 + 208,
        FastCreateUser = 400 * 1000 + 209,
        #endregion

        #region 角色管理操作
        AddRole = 400 * 1000 + 300,
        EditRole = 400 * 1000 + 301,
        DeleteRole = 400 * 1000 + 302,
        SaveRightsToRole = 400 * 1000 + 303,
        #endregion

        #region 加密狗管理
        AddDongle = 400 * 1000 + 400,
        EditDongle = 400 * 1000 + 401,
        DeleteDongle = 400 * 1000 + 402,
        AssociatedDongleToUser = 400 * 1000 + 403,
        #endregion

        #region 提现相关
        /// <summary>
        /// 400500, the only member of area 5.
        /// </summary>
        VoucherCenter = 400 * 1000 + 500
        #endregion
    }

    /// <summary>
    /// 用户类型
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// 普通用户
        /// </summary>
        User = 0,

        /// <summary>
        /// Manager is 6, between User 0 and Guest 9.
        /// </summary>
        Manager = 6,

        /// <summary>
        /// 来宾用户
        /// </summary>
        Guest = 9,

        /// <summary>
        /// 个人用户
        /// </summary>
        PersonalUser = 10
    }

    /// <summary>
    /// Flags, so members combine bitwise: Password | Dongle = 3. There is no 0 member, so the
    /// default value names no method.
    /// </summary>
    [System.Serializable]
    [Flags]
    public enum UserEncryptionType
    {
        /// <summary>
        /// 密码
        /// </summary>
        [Description("密码")]
        Password = 1,

        /// <summary>
        /// 加密狗
        /// </summary>
        [Description("加密狗")]
        Dongle = 2,

        /// <summary>
        /// 机器码
        /// </summary>
        [Description("机器码")]
        MachineCode = 4,
    }

    /// <summary>
    /// 资源类型
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// 菜单
        /// </summary>
        Menu = 0x1001,

        /// <summary>
        /// 按钮
        /// </summary>
        Button = 0x2001,

        /// <summary>
        /// 虚拟功能
        /// </summary>
        VirtualFun = 0x100000,
    }

    /// <summary>
    /// 资源角色权限范围
    /// </summary>
    public enum ResRightType
    {
        /// <summary>
        /// 不可见
        /// </summary>
        Invisible = 0,
        /// <summary>
        /// 编辑
        /// </summary>
        VisibleAndEdit = 1,
        /// <summary>
        /// 可见
        /// </summary>
        Visible = 2,
        /// <summary>
        /// 完全控制
        /// </summary>
        NoneOverride = 0x1000
    }

    /// <summary>
    /// 资源业务类型
    /// </summary>
    public enum ResBusinessType
    {
        ClientLogin = 0,
        WebTranslate = 1
    }

    public enum TranslateMode
    {
        /// <summary>
        /// 优先速度模式
        /// </summary>
        OptimizeSpeed,

        /// <summary>
        /// 优先质量模式
        /// </summary>
        OptimizeQuality,

        /// <summary>
        /// Ocr模型
        /// </summary>
        Ocr,
        /// <summary>
        /// Implicit numbering continues: Ocr 2, PreTranslate 3, CorrectTreanslate 4, BackTranslate
        /// 5. Inserting a member above shifts every stored number after it.
        /// </summary>
        PreTranslate, CorrectTreanslate, BackTranslate,
        /// <summary>
        /// These aliases share values 0 and 1. Turning such a value back into a name may return
        /// either name.
        /// </summary>
        Fast = OptimizeSpeed, Professional = OptimizeQuality,
    }

    public enum PdfConvertMode
    {
        Flowing,
        Exact,
        Continuous
    }

    /// <summary>
    /// pdf转换类型
    /// </summary>
    public enum PdfConvertType
    {
        /// <summary>
        /// pdf转换成word
        /// </summary>
        Docx,
        /// <summary>
        /// pdf转excel
        /// </summary>
        Xlsx,
        /// <summary>
        /// pdf转ppt
        /// </summary>
        Pptx,
        /// <summary>
        /// pdf转jpg
        /// </summary>
        Jpeg,
        /// <summary>
        /// pdf转png
        /// </summary>
        Png,
        /// <summary>
        /// pdf转bmp
        /// </summary>
        Bmp
    }

    /// <summary>
    /// 加密狗类型
    /// </summary>
    [System.Serializable]
    public enum DongleType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 names no dongle type.
        /// </summary>
        [Description("普通加密狗")]
        DongleNormal = 1,
        [Description("加强加密狗")]
        DonglePro = 2
    }

    /// <summary>
    /// 文件类型
    /// </summary>
    [System.Serializable]
    public enum FileType
    {
        Pdf = 0,
        Txt = 10,
        Docx = 20,
        Xlsx = 30,
        Pptx = 40,
        Odt = 50,
        Image = 60,
        Html = 70,
        /// <summary>
        /// Aliases add names but no new values, so FileType.WORD == FileType.Docx (20). Name lookup
        /// of an aliased value may return any of its names.
        /// </summary>
        WORD = Docx, PDF = Pdf, EXCEL = Xlsx, PPT = Pptx, TXT = Txt, ODT = Odt, IMAGE = Image, HTML = Html,
        Word2007 = Docx, Excel2007 = Xlsx, PPT2007 = Pptx, OpenOffice = Odt, Images = Image,
    }

    /// <summary>
    /// pdf或图片文件输出格式
    /// </summary>
    public enum TgtFileTypeForPdfOrImage
    {
        Auto = 0,
        Docx = 1,
        Pptx = 2,
        Xlsx = 3,
        Image = 4,
        /// <summary>
        /// No and NotConfiged equal Auto (0), so an unset field matches all three.
        /// </summary>
        No = Auto, NotConfiged = Auto,
    }

    /// <summary>
    /// 翻译引擎类型
    /// </summary>
    [System.Serializable]
    public enum TranslateEngineType
    {
        /// <summary>
        /// default(TranslateEngineType) is CoreMemoryLib (0), not Undefined.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// 核心术语库
        /// </summary>
        CoreMemoryLib = 0,

        /// <summary>
        /// 用户术语库
        /// </summary>
        UserMemoryLib = 10,

        /// <summary>
        /// 有道翻译
        /// </summary>
        Uth = 20,

        /// <summary>
        /// 搜狗翻译
        /// </summary>
        Sogou = 30,

        /// <summary>
        /// 谷歌翻译
        /// </summary>
        Google = 40,

        /// <summary>
        /// 翻译君
        /// </summary>
        FanYiJun = 50,

        #region 阿里云神经网络翻译
        /// <summary>
        /// 交流
        /// </summary>
        NewTranxNormal = 60,

        /// <summary>
        /// Domain engines run 70–110, then continue 111–113, because Mt holds 120.
        /// </summary>
        NewTranxInternationalProject = 70,
        NewTranxFinancial = 80,
        NewTranxLegalContract = 90,
        NewTranxPatent = 100,
        NewTranxBiologicalMedicine = 110,
        NewTranxItCommunication = 111,
        NewTranxTravelingSpokenLanguage = 112,
        NewTranxNewsMedia = 113,
        #endregion

        Mt = 120,

        #region 阿尔法马上 Atman
        AtmanMedical = 130,
        AtmanPolitical = 131,
        AtmanLaw = 132,
        AtmanPatentElectrical = 133,
        AtmanTechnology = 134,
        AtmanFinance = 135,
        #endregion

        /// <summary>
        /// 小牛翻译
        /// </summary>
        Niu = 140, // 小牛翻译

        /// <summary>
        /// 小牛翻译2
        /// </summary>
        Niu2 = 141,

        /// <summary>
        /// 百度翻译
        /// </summary>
        Baidu = 150,

        /// <summary>
        /// 有道翻译
        /// </summary>
        YouDao = 160,

        /// <summary>
        /// 必应翻译
        /// </summary>
        Bing = 170,

        /// <summary>
        /// Papago 翻译
        /// </summary>
        Papago = 180,

        /// <summary>
        /// 阿里翻译
        /// </summary>
        Ali = 190,

        /// <summary>
        /// Yandex
        /// </summary>
        Yandex = 200,

        /// <summary>
        /// 亚马逊
        /// </summary>
        Amazon = 210,

        /// <summary>
        /// DeepL
        /// </summary>
        DeepL = 220,
        /// <summary>
        /// 离线服务
        /// </summary>
        Offline = 230,

        /// <summary>
        /// 990 is above the value of every other member.
        /// </summary>
        End = 990
    }

    /// <summary>
    /// 翻译引擎流程
    /// </summary>
    [System.Serializable]
    public enum TranslateStep
    {
        /// <summary>
        /// Declaration order is the value: ConvertBeforeStep is 0 through ConvertAfter at 5.
        /// Reordering changes stored numbers.
        /// </summary>
        ConvertBeforeStep,
        Split,
        Translate,
        Assemble,
        SaveFileLib,
        ConvertAfter
    }

    /// <summary>
    /// 翻译UI界面流程
    /// </summary>
    [System.Serializable]
    public enum TranslateUiStep
    {
        Wait,
        Split,
        Execute
    }

    /// <summary>
    /// 文档转换流程
    /// </summary>
    [System.Serializable]
    public enum ConvertBeforeStep
    {
        SplitEditableOrNot,
        Convert,
        Merge
    }

    /// <summary>
    /// 文档转换合并流程
    /// </summary>
    [System.Serializable]
    public enum PdfConvertStep
    {
        PdfSplit,
        Convert,
        InterOpFix,
        OpenXmlFix
    }

    /// <summary>
    /// 沟通工具流程
    /// </summary>
    [System.Serializable]
    public enum CS_PreTranslateStep
    {
        ToLocal,
        Split,
        /// <summary>
        /// 上传 equals ToLocal (0). Both 翻译准备 and 翻译 equal Split (1).
        /// </summary>
        上传 = ToLocal, 翻译准备 = Split, 翻译 = Split
    }

    /// <summary>
    /// 生产Client译文主目录
    /// </summary>
    [System.Serializable]
    public enum CS_MergeFileStep
    {
        MergeFile,
        ToClient,
        /// <summary>
        /// All three names equal ToClient (1).
        /// </summary>
        下载 = ToClient, 解压开始 = ToClient, 解压结束 = ToClient
    }

    /// <summary>
    /// 沟通工具流程
    /// </summary>
    [System.Serializable]
    public enum TS_TranslateStep
    {
        ToLocal,
        TranslateStep,
        ToFtp
    }

    [System.Serializable]
    public enum CS_TranslateStep
    {
        /// <summary>
        /// These members are named after the step enums, but they are plain values 0–3 of this
        /// enum, not those types.
        /// </summary>
        TS_TranslateStep,
        ToLocal,
        ToClient,
        Finish,
        /// <summary>
        /// Display aliases: 上传, 翻译准备 and 翻译 are 0; 下载 is 1; 解压开始 is 2; 解压结束 is 3.
        /// </summary>
        上传 = TS_TranslateStep, 翻译准备 = TS_TranslateStep, 翻译 = TS_TranslateStep, 下载 = ToLocal, 解压开始 = ToClient, 解压结束 = Finish
    }

    [System.Serializable]
    public enum CS_MergeTranslateStep
    {
        /// <summary>
        /// Same pattern: member names echo other step enums but hold values 0–3.
        /// </summary>
        CS_PreTranslateStep,
        CS_TranslateSteps,
        CS_MergeFileStep,
        Finish,
        预处理阶段 = CS_PreTranslateStep, Translate = CS_TranslateSteps, 合并文件 = CS_MergeFileStep, 完成 = Finish
    }

    [System.Serializable]
    public enum CS_PdfConvertStep
    {
        TS_PdfConvertStep,
        FtpToLocal,
        ToClient,
        Finish,
        /// <summary>
        /// Every operation name here equals TS_PdfConvertStep (0). Only 下载 differs, equal to
        /// ToClient (2).
        /// </summary>
        上传 = TS_PdfConvertStep, PDF转Doc = TS_PdfConvertStep, 文件转PDF = TS_PdfConvertStep, PDF转图片PDF = TS_PdfConvertStep, 提取Pdf页面 = TS_PdfConvertStep,
        Pdf旋转 = TS_PdfConvertStep, 拆分Pdf = TS_PdfConvertStep, 合并Pdf = TS_PdfConvertStep, 合并Word = TS_PdfConvertStep, 拆分Word = TS_PdfConvertStep,
        分析页数 = TS_PdfConvertStep, 添加密码 = TS_PdfConvertStep, 去除密码 = TS_PdfConvertStep, 比较 = TS_PdfConvertStep, 下载 = ToClient
    }

    [System.Serializable]
    public enum TS_PdfConvertStep
    {
        ToLocal,
        PdfConvertStep,
        ToFtp
    }

    [System.Serializable]
    public enum CS_ImportMemoryLibStep
    {
        ToFtp,
        SaveToDb
    }

    /// <summary>
    /// 运行模式
    /// </summary>
    public enum RunMode
    {
        Default,
        Debug,
        AdminDebug,
        /// <summary>
        /// Normal and Release both equal Default (0). AdministratorDebug equals AdminDebug (2).
        /// </summary>
        Normal = Default,
        AdministratorDebug = AdminDebug, Release = Default,
    }

    /// <summary>
    /// 内置引擎类型
    /// </summary>
    public enum BuiltinEngineType
    {
        /// <summary>
        /// 核心术语库
        /// </summary>
        CoreMemoryLib = 0,

        /// <summary>
        /// 用户术语库
        /// </summary>
        UserMemoryLib = 1,

        /// <summary>
        /// 文件记录
        /// </summary>
        FileLib = 2,
    }

    /// <summary>
    /// 试用版本类型
    /// </summary>
    public enum EnumVersion
    {
        /// <summary>
        /// 无
        /// </summary>
        [Description("无")]
        None = 0,
        /// <summary>
        /// 试用版本
        /// </summary>
        [Description("试用版本")]
        TrialVersion = 0x102,
        /// <summary>
        /// 演示版本
        /// </summary>
        [Description("演示版本")]
        DemoVersion = 1 + TrialVersion,
        /// <summary>
        /// 正式版本
        /// </summary>
        [Description("正式版本")]
        OfficialVersion = 2 + TrialVersion,

        /// <summary>
        /// 内部测试版
        /// </summary>
        [Description("内部测试版")]
        Test = 0x1001
    }

    /// <summary>
    /// Numbers differ from OpenPlatformProvider for the same provider: DingTalk is 2 vs 1 and
    /// WeiXin is 11 vs 20. Only HaiChuan is 30 in both, so a cast between the two enums changes the
    /// provider.
    /// </summary>
    public enum UserLoginType
    {
        Normal = 0,
        Phone = 1,
        DingTalk = 2,
        WeiXin = 11,
        HaiChuan = 30
    }

    /// <summary>
    /// 登录结果
    /// </summary>
    public enum SignInResult
    {
        /// <summary>
        /// Failed is 0, so an unset result reads as Failed. Success is 100.
        /// </summary>
        Failed = 0,
        LockedOut = 10,
        NotAllowed = 20,
        TwoFactorRequired = 30,
        Success = 100
    }

    /// <summary>
    /// 手机国家区号
    /// </summary>
    public enum PhoneZoneCode
    {
        /// <summary>
        /// 中国
        /// </summary>
        China = 86,

        /// <summary>
        /// 韩国
        /// </summary>
        SouthKorea = 82,
    }

    /// <summary>
    /// 套餐计费方式
    /// </summary>
    public enum PricingWay
    {
        /// <summary>
        /// 0 means no pricing way, and it is what an unset field holds.
        /// </summary>
        None = 0,
        /// <summary>
        /// 字数付费
        /// </summary>
        [Description("字数计价")]
        Words = 10,

        /// <summary>
        /// 时间付费
        /// </summary>
        [Description("时间计价")]
        Time = 20,

        /// <summary>
        /// 字数月套餐
        /// </summary>
        [Description("字数月套餐")]
        WordsMonth = 40,

        /// <summary>
        /// 字数年套餐
        /// </summary>
        [Description("字数年计价")]
        WordsYear = 50
    }

    /// <summary>
    /// 充值平台
    /// </summary>
    public enum RechargePlatform
    {
        Default = 0,
        Third = 1
    }

    public enum OnBoardChannel
    {
        /// <summary>
        /// 云译通
        /// </summary>
        [Description("云译通")]
        TELBEZO = 0,

        /// <summary>
        /// 译小帅
        /// </summary>
        [Description("译小帅")]
        YXS = 1,

        /// <summary>
        /// 译念
        /// </summary>
        [Description("译念")]
        YN = 2,
    }

    /// <summary>
    /// 领域类型,数值段比类型大10
    /// </summary>
    public enum DomainType
    {
        /// <summary>
        /// 标准版
        /// </summary>
        [Description("标准版")]
        Normal = 0,
        /// <summary>
        /// 金融财经版
        /// </summary>
        [Description("金融财经版")]
        Financial = 10,
        /// <summary>
        /// 法律合同版
        /// </summary>
        [Description("法律合同版")]
        LegalContract = 20,
        /// <summary>
        /// 国际工程版
        /// </summary>
        [Description("国际工程版")]
        InternationalProject = 30,
        /// <summary>
        /// 生物医药版
        /// </summary>
        [Description("生物医药版")]
        BiologicalMedicine = 40,
        /// <summary>
        /// 专利
        /// </summary>
        [Description("专利")]
        Patent = 60,
        /// <summary>
        /// 维语
        /// </summary>
        [Description("维语")]
        Ug = 70,
        /// <summary>
        /// 藏语
        /// </summary>
        [Description("藏语")]
        Bo = 80,


        /// <summary>
        /// 高校基础版
        /// </summary>
        [Description("高校基础版")]
        CollegeBase = 100,
        /// <summary>
        /// 高校旗舰版
        /// </summary>
        [Description("高校旗舰版")]
        CollegeFlagship = 110,

        /// <summary>
        /// 外贸电商版
        /// </summary>
        [Description("外贸电商版")]
        ForeignTradeEB = 120,
        /// <summary>
        /// Added values keep the step of ten: Bai 90, Law 130 through Proofreader 250. 50 is
        /// unused. ja, ko and th here are 170–190, not LanguageType's 40, 50 and 120.
        /// </summary>
        Law = 130, Bilingual = 140, Annual_Report = 150, Univeral = 160,
        Bai = 90, ja = 170, ko = 180, th = 190,
        内置域 = 200,
        Pro = 210, VIP = 220, Customize = 230, Translator = 240, Proofreader = 250,
    }

    /// <summary>
    /// 翻译产品类型
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// 云译通
        /// </summary>
        TELBEZO = 0,
        /// <summary>
        /// 译点通
        /// </summary>
        LSPs = 1,
        MiAE = 2,
    }

    /// <summary>
    /// 开放平台提供者
    /// </summary>
    public enum OpenPlatformProvider
    {
        /// <summary>
        /// 钉钉
        /// </summary>
        DingTalk = 1,
        WeiXin = 20,
        HaiChuan = 30
    }

    /// <summary>
    /// 机构类型
    /// </summary>
    public enum OrgType
    {
        /// <summary>
        /// 无账号
        /// </summary>
        [Description("无账号")]
        NoAccount = -1,
        /// <summary>
        /// 无
        /// </summary>
        [Description("无")]
        None = 0x0,
        /// <summary>
        /// 来宾用户
        /// </summary>
        [Description("来宾用户")]
        NoNormal = 0x10,
        /// <summary>
        /// 个体户
        /// </summary>
        [Description("个体户")]
        SelfEmployed = 0x11,
        /// <summary>
        /// 公司
        /// </summary>
        [Description("公司")]
        Company = 0x10000,

        /// <summary>
        /// 核电公司
        /// </summary>
        [Description("核电公司")]
        NuclearPowerCompany = 0x10100,

        /// <summary>
        /// WeWork
        /// </summary>
        [Description("WeWork")]
        WeWork = 0x10200,

        /// <summary>
        /// Company subtypes step by 0x100 above Company (0x10000): NuclearPowerCompany 0x10100,
        /// WeWork 0x10200, Medicine 0x10300. ThirdPlatform is 0x1000000 + 0x10100 = 0x1010100.
        /// </summary>
        [Description("Medicine")]
        Medicine = 0x10300,

        /// <summary>
        /// 第三方平台使用者组织
        /// </summary>
        [Description("第三方平台")]
        ThirdPlatform = 0x1000000 + NuclearPowerCompany,
    }

    /// <summary>
    /// 枚举类型种类
    /// </summary>
    [System.Serializable]
    public enum EnumTypeKind
    {
        /// <summary>
        /// 组织类型
        /// </summary>
        [Description("组织类型")]
        OrgType = 0,

        /// <summary>
        /// 使用类型
        /// </summary>
        [Description("使用类型")]
        UsageMode = 1,

        /// <summary>
        /// 用户加密类型
        /// </summary>
        [Description("用户加密类型")]
        UserEncryptionType = 2,

        /// <summary>
        /// 加密狗类型
        /// </summary>
        [Description("加密狗类型")]
        DongleType = 3,

        /// <summary>
        /// 语言类型
        /// </summary>
        [Description("语言类型")]
        LanguageType = 4
    }

    /// <summary>
    /// 翻译引擎双语类型
    /// </summary>
    [System.Serializable]
    public enum EBilingualType
    {
        /// <summary>
        /// 无双语规则
        /// </summary>
        None = 1 << 0,

        /// <summary>
        /// 段内交叉翻译原文在前
        /// </summary>
        CrossParagraphAndSourceFirst = 1 << 1,

        /// <summary>
        /// 段内交叉翻译翻译在前
        /// </summary>
        CrossParagraphAndDestinationFirst = 1 << 2,

        /// <summary>
        /// 句内交叉翻译原文翻译在前
        /// </summary>
        CrossSentenceAndSourceFirst = 1 << 3,

        /// <summary>
        /// 句内交叉翻译翻译原文在前
        /// </summary>
        CrossSentenceAndDestinationFirst = 1 << 4,

        /// <summary>
        /// 对照翻译原文翻译在前
        /// </summary>
        CrossPageAndSourceFirst = 1 << 5,

        /// <summary>
        /// 对照翻译翻译原文在前
        /// </summary>
        CrossPageAndDestinationFirst = 1 << 6,
        /// <summary>
        /// Pair is 128 and Ai is 256. Members are single bits, but the enum has no Flags attribute.
        /// </summary>
        Pair = 1 << 7, Ai = 1 << 8,
        CrossRowAndSourceFirst = CrossSentenceAndSourceFirst, CrossRowAndDestinationFirst = CrossSentenceAndDestinationFirst,
        /// <summary>
        /// Most aliases reuse earlier values: TransRestore and SourceText are 1, and RightLeft is
        /// 128. StrikethroughOriginal, however, is a new value, 512. None is 1, so the default
        /// value 0 has no name.
        /// </summary>
        TransRestore = None, SourceText = None, PageByPage = CrossPageAndSourceFirst, BeforeAfter = CrossParagraphAndSourceFirst, NextLine = CrossSentenceAndSourceFirst, NonNextLine = CrossSentenceAndDestinationFirst, RightLeft = Pair, StrikethroughOriginal = 1 << 9,
    }

    /// <summary>
    /// 产品服务类型
    /// </summary>
    public enum ProductServiceType
    {
        /// <summary>
        /// Shares values 0x10–0x12 with GoodsType, so those three members map across by cast.
        /// </summary>
        [Description("翻译")]
        Translate = 0x10,
        [Description("Pdf转换")]
        PdfConvert = 0x11,
        [Description("即时聊天")]
        Chat = 0x12,
    }

    /// <summary>
    /// 商品类型
    /// </summary>
    public enum GoodsType
    {
        [Description("翻译")]
        Translate = 0x10,
        [Description("Pdf转换")]
        PdfConvert = 0x11,
        [Description("即时聊天")]
        Chat = 0x12,
        /// <summary>
        /// 0x100 (256) has no counterpart in ProductServiceType, so a cast of it names no service.
        /// </summary>
        [Description("译小币")]
        YiXiaoBi = 0x100,
    }

    /// <summary>
    /// dongleWeb安全控件系统信息类型
    /// </summary>
    public enum SystemInfoType
    {
        GlobalMemoryOrganization = 1,
        DateDueDay = 17,
        RemainWords = 18,
        UserScope = 19
    }

    /// <summary>
    /// 扩展列类型
    /// </summary>
    public enum ExtendedColumnType
    {
        /// <summary>
        /// 文本
        /// </summary>
        Text,

        /// <summary>
        /// 数值
        /// </summary>
        Numeric,

        /// <summary>
        /// 日期时间
        /// </summary>
        DateTime
    }

    /// <summary>
    /// 扩展列类型
    /// </summary>
    public enum ExtendedColumnCategory
    {
        User,
    }

    /// <summary>
    /// 用户的余量类型
    /// </summary>
    [System.Serializable]
    public enum RemainInfoAssignModel
    {
        /// <summary>
        /// 自动模式
        /// </summary>
        Auto = 0,

        /// <summary>
        /// 分配
        /// </summary>
        Assign = 1,

        /// <summary>
        /// 充值
        /// </summary>
        Recharge = 2
    }

    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderState
    {
        Init = 0,
        /// <summary>
        /// The hundreds digit is the stage (1 pay, 2 refund, 3 cancel). x90 marks completion and
        /// 189 a payment error.
        /// </summary>
        Paying = 110,
        PayError = 189,
        PayComplete = 190,
        Refounding = 210,
        RefoundComplete = 290,
        Canceling = 310,
        CancelComplete = 390
    }

    /// <summary>
    /// 消费类型
    /// </summary>
    public enum ConsumptionType
    {
        Recharge = 0x1001,

        [Description("翻译")]
        FileTranslate = 0x1201,

        [Description("翻译（Pdf页数）")]
        PdfFileTranslate = 0x1202,

        /// <summary>
        /// All four OrgInfoRevise members carry the description 充值, so that text alone cannot tell
        /// them apart. Recharge (0x1001) carries none.
        /// </summary>
        [Description("充值")]
        OrgInfoRevise = 0x1100,

        [Description("充值")]
        OrgInfoReviseWord = 0x1101,

        [Description("充值")]
        OrgInfoReviseDate = 0x1102,

        [Description("充值")]
        OrgInfoRevisePdfPage = 0x1103,

        /// <summary>
        /// Undefined (0x1104) sits inside the consecutive run 0x1100–0x1106, not at an edge.
        /// </summary>
        Undefined = 0x1104,

        Words = 0x1105,
        Date = 0x1106
    }

    /// <summary>
    /// 客户审核状态
    /// </summary>
    public enum CustomerApproveState
    {
        [Description("待审")]
        Wait = 0,
        [Description("拒绝")]
        Reject = 1,
        [Description("审核通过")]
        Pass = 9
    }
}

namespace Core.Model.Bll.Report
{
    public enum DateMode
    {
        /// <summary>
        /// Implicit values are Day 0, Month 1, Year 2, Hour 3. New modes must go at the end to keep
        /// stored numbers.
        /// </summary>
        Day, Month, Year, Hour
    }
}

/*
 * Supplies the general texts of the same partial StringTable: common button and dialog words,
 * placeholders for missing items, two account errors and language option names. Every constant
 * here carries TranslateMsg and none passes a context, so NONE matches EDITOR_NODE_CATEGORY_NONE
 * only by text.
 */
using MukioI18n;

namespace Game
{
    /// <summary>
    /// 模块：StringTable（通用）
    /// 类型：文本集合--游戏
    /// 使用范围：Game下所有文件
    /// 使用说明：用于存储游戏内写死的字符串,方便本地化操作和统一调整
    /// </summary>
    public partial class StringTable
    {
        [TranslateMsg("所有按钮上通用的确认")] 
        public const string CONFIRM= "确认";
        
        [TranslateMsg("所有按钮通用的是")] 
        public const string YES= "是";
        
        [TranslateMsg("所有按钮通用的否")]  
        public const string NO= "否";
        
        [TranslateMsg("所有按钮通用的返回")]  
        public const string RETURN= "返回";
        
        [TranslateMsg("所有提示通用的警告")] 
        public const string WARNING= "警告";
        
        [TranslateMsg("所有提示通用的错误")] 
        public const string ERROR= "错误";
        
        [TranslateMsg("所有玩家非法操作的提示")] 
        public const string INVALID_OPERATION= "非法操作";
        
        [TranslateMsg("通用的无")] 
        public const string NONE= "无";
        
        [TranslateMsg("通用的对话框标题")] 
        public const string HINT_TITLE= "提示";
        
        [TranslateMsg("在发现界面提示玩家选择一张卡牌")] 
        public const string HINT_SELECT_A_CARD= "选择一张卡牌";
        
        [TranslateMsg("所有按钮通用的删除")] 
        public const string DELETE= "删除";
        
        [TranslateMsg("所有按钮通用的编辑")] 
        public const string EDIT= "编辑";
        
        [TranslateMsg("所有按钮通用的取消")] 
        public const string CANCEL= "取消";
        
        /// <summary>
        /// There is one slot for an already joined list: "A、B" gives "A、B...". The template only
        /// appends the dots and does no shortening itself.
        /// </summary>
        [TranslateMsg("多个内容显示达到上限时的省略写法（{0}：内容列表）")]
        public const string TRIMMED_COTENTS= "{0}...";
        
        [TranslateMsg("通用的重启游戏对话框按钮")]
        public const string RESTART_GAME= "重启游戏";
        
        [TranslateMsg("通用的继续游戏对话框按钮")]
        public const string CONTINUE_GAME= "继续游戏";
        
        [TranslateMsg("通用的未知人物")]
        public const string UNKNOWN_CHARACTER= "未知人物";
        
        /// <summary>
        /// There is one slot: 3 gives "第3页". The template has no slot for a page total.
        /// </summary>
        [TranslateMsg("通用页码模板,{0}为当前页码")]
        public const string PAGE_NUMBER_TEMPLATE= "第{0}页";
        
        [TranslateMsg("找不到某些内容时的占位符")]
        public const string UNKNOWN = "未知";
        
        [TranslateMsg("找不到用户时的占位符")]
        public const string UNKNOWN_USER = "未知用户";

        [TranslateMsg("所有提示通用的重试")]
        public const string RETRY = "重试";
        
        [TranslateMsg("所有提示通用的跳过")]
        public const string SKIP = "跳过";

        //--------------
        //错误（网络）
        //--------------
        [TranslateMsg("网络错误")]
        public const string ACCOUNT_EMAIL_OR_PASSWORD_WRONG= "邮箱或密码错误";
        [TranslateMsg("网络错误")]
        public const string ACCOUNT_PASSWORD_NULL = "密码不能为空";
        
        
        
        

        /// <summary>
        /// The three language names are Chinese texts marked for translation like any other entry,
        /// keyed by ZH_HANS, EN_US and JA.
        /// </summary>
        [TranslateMsg("语言选项，简体中文")]
        public const string LANGUAGE_ZH_HANS= "简体中文";
        [TranslateMsg("语言选项，英文")]
        public const string LANGUAGE_EN_US = "英文";
        [TranslateMsg("语言选项，日文")]
        public const string LANGUAGE_JA = "日文";
        
        
        [TranslateMsg]
        public const string ASK_LATER = "稍后再说";
    }
}

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Ok is zero, so a default result reads as valid input.
    /// </summary>
    public enum InputStringCheckResult
    {
        Ok,                 // 输入合法
        Empty,              // 输入为空
        LengthError,        // 输入长度错误
        CharacterIllegal,   // 输入包含非法字符
        SensitiveWord,      // 输入包含屏蔽字
        InValidRegex,       // 输入不符合正则匹配表达式
        CustomFunctionCheckFail,    // 输入不符合自定义检测函数的检测规则
    }
}

using UnityEngine;
/// <summary>
/// BGW的錯誤類型
/// </summary>
public class ExceptionDALLETRO : UnityEngine.UnityException
{
    /// <summary>
    /// BGW錯誤類型的固定類別
    /// </summary>
    public enum ErrorType { Undone, Imposible, Exceed, Unknown };
    /// <summary>
    /// 顯示錯誤類型和簡訊
    /// </summary>
    public ErrorType Error;

    /// <summary>
    /// 取得ExceptionBGW之後，加以解釋，並排除問題。
    /// </summary>
    /// <param name="errorType">錯誤類別</param>
    public ExceptionDALLETRO(ErrorType errorType)
        : base()
    {
        Error = errorType;
    }
    /// <summary>
    /// 取得訊息的數據格式為 錯誤類型: 簡訊
    /// </summary>
    public override string Message
    {
        get
        {
            // The error type is put before the base message, which gives "Exceed: " followed by
            // that message.
            return Error.ToString() + ": " + base.Message;
        }
    }

}

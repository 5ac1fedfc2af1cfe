/// <summary>
/// Callback signatures for finished purchases, sign-in results and downloads.
/// </summary>
public delegate void BuyComplete();

public delegate void AuthenticateCallBack(bool success);

public delegate void WebDownloadCallback(object param);

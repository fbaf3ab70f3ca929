namespace NativeDialogModes
{
	/* 
     * WEBVIEW_DIALOG_MODE - only one app is shared, so there is no need a mode chooser.
     * FAST_APP_SWITCH_SHARE_DIALOG - showing a mode chooser for facebook app sharing and facebook web dialog sharing.
     */
	public enum eModes
	{
		/// <summary>
		/// Value 0 shares one app with no mode chooser; value 1 shows the chooser.
		/// </summary>
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG
	};
}

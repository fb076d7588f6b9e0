/// <summary>
/// The answer saved for a special dialog. NONE must stay 0: an unsaved PlayerPrefs key reads 0
/// and is taken as "never answered".
/// </summary>
public enum SpecialDialogResult {
	NONE = 0,
	SELECT_YES,
	SELECT_NO
}

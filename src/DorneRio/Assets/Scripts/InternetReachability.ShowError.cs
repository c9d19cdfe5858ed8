public partial class InternetReachability
{
    private void ShowError()
    {
        // Each reference is tested before use, so an unset one is skipped.
        if (blocker)
            blocker.gameObject.SetActive(true);

        if (hintText)
            hintText.gameObject.SetActive(true);
    }
}

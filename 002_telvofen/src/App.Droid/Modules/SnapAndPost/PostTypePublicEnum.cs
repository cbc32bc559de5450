namespace App.Droid.Modules.SnapAndPost
{
    /// <summary>
    ///     Where a posted listing goes (ChooseTypePublic): to the agency's agents only (Internal) or to the public.
    /// </summary>
    public enum PostTypePublicEnum
    {
        Internal,
        Publish
    }
}

namespace AlneZo
{
    public static class MobileNativeRequestConstant
    {
        /// <summary>The name of the object that receives a native dialog's answer.</summary>
        public const string metRatingDialogGameObject = "Mobile_Native_RateUs";
    }
}

public static class Constants {
    // The coins for completing each level, level 1 first.
    public static readonly int[] LEVELCOMPLETEREWARDS = { 100, 120, 140, 160, 180, 200, 220, 240, 260, 280, 300 };

    // The privacy page's address is not known here: a placeholder.
    public const string Privacy_LINK = "https://example.com/privacy-policy";
}

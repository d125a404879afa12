using System;

/// <summary>
/// A version number: major.minor.patch and a build number, ordered in that sequence.
/// </summary>
[Serializable]
public class Version : IComparable<Version>
{
    public int major;
    public int minor;
    public int patch;
    public int build;

    /// <summary>
    /// The version given to a custom build: it claims no release.
    /// </summary>
    public static Version Custom => new Version();

    public string niceNumber(bool forceBuild)
    {
        return $"{major}.{minor}.{patch}" + (forceBuild ? $".{build}" : "");
    }

    public bool IsSameVersionDifferentBuild(Version other)
    {
        return other != null && major == other.major && minor == other.minor && patch == other.patch && build != other.build;
    }

    /// <summary>
    /// Every version comes after a missing one.
    /// </summary>
    public int CompareTo(Version other)
    {
        if (other == null)
            return 1;
        int compared = major.CompareTo(other.major);
        if (compared == 0)
            compared = minor.CompareTo(other.minor);
        if (compared == 0)
            compared = patch.CompareTo(other.patch);
        return compared == 0 ? build.CompareTo(other.build) : compared;
    }
}

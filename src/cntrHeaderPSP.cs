namespace MusicDVD
{
    /// <summary>
    /// The header of the PSP screens: the layout of cntrHeader, whose images have no source
    /// since the art is not part of this project.
    /// </summary>
    public class cntrHeaderPSP : cntrHeader
    {
    }
}

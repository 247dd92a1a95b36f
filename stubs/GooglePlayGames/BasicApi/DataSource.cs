// Stand-in for the Play Games plug-in's data source choice (the stand-in keeps everything in memory).
namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork = 1 }
}

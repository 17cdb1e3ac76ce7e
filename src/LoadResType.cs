/// <summary>
/// Where a LoadHelper's result came from: local is a prefab from Resources (LoadHelper.gameObj),
/// www is a file or bundle read through WWW (LoadHelper.www).
/// </summary>
public enum LoadResType
{
    local,
    www
}

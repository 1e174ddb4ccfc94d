// Stand-in for the Yandex AppMetrica plugin's data types. The plugin's interface (IYandexAppMetrica), its
// ConfigUpdateHandler delegate and its device-ID error enum are in the game's own files, so no
// implementation of the interface can live here; the game names these types only in that interface.
public struct YandexAppMetricaConfig
{
    public struct Coordinates
    {
    }
}

public class YandexAppMetricaUserProfile
{
}

public class YandexAppMetricaRevenue
{
}

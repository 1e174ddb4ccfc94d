/// <summary>
/// Three error kinds for a device ID request: unknown, network and invalid response.
/// </summary>
public enum YandexAppMetricaRequestDeviceIDError 
{
    UNKNOWN,
    NETWORK,
    INVALID_RESPONSE
}

/*
 * Singleton base for resources; handlers save unencrypted unless a subclass overrides
 * SaveEncryption.
 */
namespace Belnetor.ResourcesFramework
{
    public abstract class ResourceSingleton<H> : DataSaverBase<H> where H : ResourceSingleton<H>, new()
    {
        protected virtual ES3.EncryptionType SaveEncryption => ES3.EncryptionType.None;
    }
}

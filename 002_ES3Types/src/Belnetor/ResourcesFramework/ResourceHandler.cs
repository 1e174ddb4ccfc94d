/*
 * Singleton handler base for adding and removing resource data of type A.
 */
namespace Belnetor.ResourcesFramework
{
    public abstract class ResourceHandler<U, A> : ResourceSingleton<U> where U : ResourceSingleton<U>, new()
    {
        public abstract void AddResource(A addData);
        public abstract void RemoveResource(A removeData);
    }
}

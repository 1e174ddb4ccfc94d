/*
 * Demo currency handler that persists its balance under the MainMoneyBalance key.
 */
namespace Belnetor.ResourcesFramework.Demo
{
    public class MainMoneyHandler : CurrencyHandler<MainMoneyHandler>
    {
        protected override string SaveKey => "MainMoneyBalance";
    }
}

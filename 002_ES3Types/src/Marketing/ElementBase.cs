/*
 * Binds a labelled setting to its UI row: assigning UiElementBase copies the label onto the row
 * and hooks OnValueApplied to the row's OnApplied event.
 */
namespace Marketing
{
    public abstract class ElementBase
    {  
        private string Label { get; }
        private UiElementBase _uiElementBase;

        protected ElementBase(string label)
        {
            Label = label;
        }

        public abstract FeatureType FeatureType { get; }

        public virtual UiElementBase UiElementBase
        {
            get => _uiElementBase;
            set
            {
                _uiElementBase = value;
                // A null row throws here, before any handler is subscribed.
                _uiElementBase.Label = Label;
                _uiElementBase.OnApplied += OnValueApplied;
            }
        }

        protected virtual void OnValueApplied()
        {
        }
    }
}

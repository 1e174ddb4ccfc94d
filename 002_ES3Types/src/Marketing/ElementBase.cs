namespace Marketing
{
    public abstract class ElementBase
    {  
        private string Label { get; }
        private UiElementBase _uiElementBase;

        /// <summary>
        /// Each concrete element reports its type, which UiElementsContainer uses to pick the
        /// matching UI prefab.
        /// </summary>
        public abstract FeatureType FeatureType { get; }

        public virtual UiElementBase UiElementBase
        {
            get => _uiElementBase;
            set => _uiElementBase = value;
        }

        protected virtual void OnValueApplied()
        {
        }
    }
}

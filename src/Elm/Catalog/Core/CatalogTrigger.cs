namespace Elm.Catalog.Core
{
    public class CatalogTriggerArgs<T>
    {
        public readonly ICatalogItem<T> CatalogItem;
        public CatalogTriggerArgs(ICatalogItem<T> catalogItem)
        {
            CatalogItem = catalogItem;
        }
    }

    public class CatalogTrigger<T>
    {
        /// <summary>
        ///This event will activate when ever the selection of an item
        /// in the catalog needs to take place;
        /// </summary>
        public event HandleActivate Activate;
        public delegate void HandleActivate(object sender, CatalogTriggerArgs<T> args);

        /// <summary>
        /// Raises Activate only when a handler is attached. With no handler the call does nothing
        /// and no args object is built.
        /// </summary>
        public void OnHandleActivate(ICatalogItem<T> catalogItem)
        {
            if (Activate != null)
            {
                this.Activate(this, new CatalogTriggerArgs<T>(catalogItem));
            }
        }

    }
}

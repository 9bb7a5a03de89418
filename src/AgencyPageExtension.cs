using System;
using Welririx.Core;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// The structural detail page of an asset type (the type's DetailPageClass names a subclass):
    /// a view inserted into the asset's structural tab, bound to a child component that holds the
    /// extra fields. The child is linked to the parent asset by copying the parent's ParentProperty
    /// value into the child's ChildProperty.
    /// </summary>
    public abstract class AgencyPageExtension
    {
        private readonly string childMoniker;
        private IComponent childComponent;

        /// <param name="appletName">Name of the extension; the inserted control's ID is built from it.</param>
        /// <param name="viewPath">The user control that shows the extension.</param>
        /// <param name="childMoniker">Full class name of the child component.</param>
        /// <param name="parentProperty">Property of the parent asset that the child refers to.</param>
        /// <param name="childProperty">Property of the child that holds the parent's value.</param>
        protected AgencyPageExtension(string appletName, string viewPath, string childMoniker, string parentProperty, string childProperty)
        {
            AppletName = appletName;
            ViewPath = viewPath;
            this.childMoniker = childMoniker;
            ParentProperty = parentProperty;
            ChildProperty = childProperty;
        }

        public string AppletName { get; private set; }
        public string ViewPath { get; private set; }
        public string ParentProperty { get; private set; }
        public string ChildProperty { get; private set; }

        /// <summary>The asset (default asset) the extension belongs to.</summary>
        public IComponent ParentComponent { get; set; }
        /// <summary>CompList ID under which the parent is bound on the page.</summary>
        public string ParentCompListID { get; set; }

        /// <summary>
        /// The child component, created on first use and linked to the parent when one is set.
        /// </summary>
        public IComponent ChildComponent
        {
            get
            {
                if (childComponent == null)
                {
                    childComponent = ServerApplication.NewComponent(childMoniker) as IComponent;
                    if (childComponent != null && ParentComponent != null)
                    {
                        childComponent.SetProperty(ChildProperty, ParentComponent.GetProperty(ParentProperty));
                    }
                }
                return childComponent;
            }
        }
    }
}

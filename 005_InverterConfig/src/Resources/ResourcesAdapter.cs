/*
 * Resolves the type named in ResourceType, creates it through its non-public parameterless
 * constructor, and exposes the instance as Resource, raising PropertyChanged so bindings refresh.
 * Setting ResourceType or calling Reload reruns the same steps; an unresolvable name is logged and
 * Resource keeps its previous value.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Resources;

namespace InverterConfig.Resources
{
    public class ResourcesAdapter : INotifyPropertyChanged
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private String resourceType;

        public Object Resource { get; private set; }
        public String ResourceType
        {
            get { return resourceType; }
            set
            {
                resourceType = value;
                InstantiateResourceFile();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void RaisePropertyChanged(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Reload()
        {
            InstantiateResourceFile();
        }

        private void InstantiateResourceFile()
        {
            // Type.GetType returns null unless the name is assembly-qualified or the type is in
            // the calling assembly or mscorlib.
            Type resourceType = Type.GetType(ResourceType);

            if (resourceType == null)
            {
                Log.Error("Unable to determine the type of " + ResourceType);
                return;
            }

            // Only non-public parameterless constructors are searched, matching the internal
            // constructor of classes like MainWindow.
            Resource = resourceType.GetConstructor(
                BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null
            ).Invoke(null);
            // Bindings on Resource re-read it from the new instance.
            RaisePropertyChanged("Resource");
        }
    }
}

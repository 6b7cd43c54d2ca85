using System;

namespace Torrelio.Net.Module
{
    /// <summary>
    /// Provides information for detected modules.
    /// </summary>
    /// <typeparam name="TModule">
    /// The type of the detected module.
    /// </typeparam>
    public class ModuleDetectedEventArgs<TModule> : EventArgs where TModule: IModule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDetectedEventArgs{TModule}"/> class.
        /// </summary>
        /// <param name="module">
        /// The detected module.
        /// </param>
        public ModuleDetectedEventArgs(TModule module)
        {
            // The module is stored as given; a null module is not rejected here.
            DetectedModule = module;
        }

        /// <summary>
        /// Gets the detected module.
        /// </summary>
        /// <value>
        /// The detected module.
        /// </value>
        public TModule DetectedModule { get; }
    }
}

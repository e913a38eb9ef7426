// Stand-in for the Csla library (3.x API), written for this project.
using System;

namespace Csla
{
    /// <summary>
    /// Marks a factory or data portal method that runs in the client process. This stand-in's data
    /// portal always runs locally, so the mark only documents the intent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute
    {
    }
}

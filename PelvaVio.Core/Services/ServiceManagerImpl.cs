/*
 * A process-wide service registry reached through Instance, holding services and singletons by
 * TypeKey plus a table of ILoaderLoader objects by their string key. Adding or constructing an
 * object that is an ILoaderLoader also enters it in the loader table; removing it takes it out and
 * disposes it. Get looks only in the services table and checks what it finds. Factories are asked
 * to make the instance, null and stored exceptions are rejected, and the result must be assignable
 * to the requested type. The two comparers order load statements and strategies by priority.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace PelvaVio.Core.Services {
  internal class LoadPriorityCompare : Comparer<LoadStatement> {
    public override int Compare(LoadStatement x, LoadStatement y)
    {
      // Ascending by enum value; a negative result puts x first.
      return(int)x.Priority - (int)y.Priority;
    }
  }
  public class PriorityCompare : Comparer<ILoadStrategy> {
    public override int Compare(ILoadStrategy x, ILoadStrategy y)
    {
      int compare = x.Priority.CompareTo(y.Priority);
      if (compare == 0) {
        // Equal priorities fall back to Key so strategies sharing a priority still get a fixed
        // order.
        compare = x.Key.CompareTo(y.Key);
      }
      return compare;
    }
  }
  class ServiceManagerImpl : IServiceManager {
    static ServiceManagerImpl instance = new ServiceManagerImpl();
    Dictionary<PelvaVio.Core.Utils.TypeKey,object> services = new Dictionary<PelvaVio.Core.Utils.TypeKey,object>();
    Dictionary<PelvaVio.Core.Utils.TypeKey,object> singletons = new Dictionary<PelvaVio.Core.Utils.TypeKey,object>();
    Dictionary<string,ILoaderLoader> loaders = new Dictionary<string,ILoaderLoader>();
    ServiceManagerImpl()
    {
      // The two built-in strategy loaders are in the table before any service can be added.
      loaders.Add(ServiceLoadStrategyAttribute.StaticKey,new ServiceLoadStrategyAttribute());
      loaders.Add(SingletonLoadStrategyAttribute.StaticKey,new SingletonLoadStrategyAttribute());
    }
    public int Count
    {
      get {
        // Counts both tables, although Exists and Get consult only services.
        return services.Count + singletons.Count;
      }
    }
    public static ServiceManagerImpl Instance
    {
      [DebuggerStepThrough]
      get {
        return instance;
      }
    }
    public ILoaderLoader GetLoader(string key)
    {
      return loaders[key];
    }
    public bool Exists<T>()
    {
      return Exists(typeof(T));
    }
    public void Add<T>(T obj)
    {
      Add(typeof(T),obj);
    }
    public void Add<T>(string typename)
    {
      Add<T>(new PelvaVio.Core.Utils.TypeKey(typename).Construct<T>());
    }
    public void Remove<T>()
    {
      Remove(typeof(T));
    }
    [DebuggerStepThrough]
    public T Get<T>()
    {
      return (T)Get(typeof(T));
    }
    public bool Exists(System.Type type)
    {
      return services.ContainsKey(new PelvaVio.Core.Utils.TypeKey(type));
    }
    public void Add(System.Type type, object obj)
    {
      Add(new PelvaVio.Core.Utils.TypeKey(type),obj);
    }
    public object Remove(System.Type type)
    {
      return Remove(new PelvaVio.Core.Utils.TypeKey(type));
    }
    [DebuggerStepThrough]
    public object Get(System.Type type)
    {
      return Get(new PelvaVio.Core.Utils.TypeKey(type));
    }
    internal void Add(PelvaVio.Core.Utils.TypeKey type, object obj)
    {
      ParameterChecker.NotNull(type);
      ParameterChecker.NotNull(obj);
      // A type may be registered once; a second Add for the same TypeKey throws.
      BelnoRen.ServiceAlreadyExistsException.Assert(!services.ContainsKey(type),type);
      services.Add(type,obj);
      if (obj is ILoaderLoader) {
        ILoaderLoader l = obj as ILoaderLoader;
        loaders.Add(l.Key,l);
      }
    }
    internal object Remove(PelvaVio.Core.Utils.TypeKey type)
    {
      object obj = null;
      if (!services.TryGetValue(type,out obj)) {
        return null;
      }
      try {
        ILoaderLoader ll = obj as ILoaderLoader;
        if (ll != null) {
          loaders.Remove(ll.Key);
        }
        System.IDisposable dispose = obj as System.IDisposable;
        if (dispose != null) {
          dispose.Dispose();
        }
      }
      finally {
        // The entry is removed even if Dispose throws, so a failing dispose does not leave the
        // registration behind.
        services.Remove(type);
      }
      return obj;
    }
    internal void RemoveSingleton(PelvaVio.Core.Utils.TypeKey type)
    {
      object obj = null;
      if (!singletons.TryGetValue(type,out obj)) {
        return;
      }
      ILoaderLoader ll = obj as ILoaderLoader;
      if (ll != null) {
        loaders.Remove(ll.Key);
      }
      System.IDisposable dispose = obj as System.IDisposable;
      if (dispose != null) {
        dispose.Dispose();
      }
      singletons.Remove(type);
    }
    internal void RemoveSingleton(System.Type type)
    {
      RemoveSingleton(new PelvaVio.Core.Utils.TypeKey(type));
    }
    internal void AddSingleton(System.Type type)
    {
      AddSingleton(new PelvaVio.Core.Utils.TypeKey(type));
    }
    internal void AddSingleton(PelvaVio.Core.Utils.TypeKey type)
    {
      // The singleton is constructed at once; a type already present makes singletons.Add throw
      // after construction.
      object o = type.Construct();
      singletons.Add(type,o);
      if (o is ILoaderLoader) {
        ILoaderLoader l = o as ILoaderLoader;
        loaders.Add(l.Key,l);
      }
    }
    [DebuggerStepThrough]
    internal object Get(PelvaVio.Core.Utils.TypeKey t)
    {
      object result = null;
      try {
        BelnoRen.ServiceDoesNotExistException.Assert(services.TryGetValue(t,out result),(object)t);
      }
      catch (BelnoRen.ServiceDoesNotExistException) {
        // On a miss the registered keys are logged at debug level, then the original exception is
        // rethrown.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (object o in services.Keys) {
          sb.AppendLine(o.ToString());
        }
        PelvaVio.Core.Log.LogManager.GetLogger().DebugFormat("Service '{0}' not found in: {{\r\n{1}\r\n}}",t,sb.ToString());
        throw;
      }
      if (result is IServiceFactory) {
        // A stored IServiceFactory stands in for the service and is asked to make a result for the
        // resolved type on every Get.
        result = (result as IServiceFactory).Make(t.ResolveType()
                                                 );
      }
      BelnoRen.InstanceIsNullException.Assert(result != null,t);
      if (result is System.Exception) {
        // An exception stored as the service, or returned by a factory, is raised wrapped in a
        // TypeLoadException.
        throw new System.TypeLoadException(PelvaVio.Core.Resources.TypeLoadError,result as System.Exception);
      }
      // The cast in Get<T> relies on this check that the result fits the requested type.
      if (!t.ResolveType().IsAssignableFrom(result.GetType())) {
        throw new BelnoRen.InstanceIsNullException(t.ToString());
      }
      return result;
    }
  }
}

/*
 * Base class for toolbar states that show an item. It always reports Connected and Associated,
 * stores the ApplicationContext passed to OnTransition, and builds the next item state from that
 * context when OnNone, OnNew or OnItem arrives.
 */
using System;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.SDK.UI.States
{
  internal abstract class BaseItemState : BaseState, IHaveUserContext
  {
    private ApplicationContext _context;

    protected BaseItemState(SDKItemDetails details)
      : base(details)
    {
    }

    #region IHaveUserContext Members

    IUserContext IHaveUserContext.Context
    {
      get { return GetUserContext(); }
    }

    /// <summary>
    /// Defaults to NullContext.Instance; ItemState overrides this with the fetched item's context.
    /// </summary>
    protected virtual IUserContext GetUserContext()
    {
      return NullContext.Instance;
    }

    #endregion

    protected ApplicationContext Context
    {
      // Read through Check.NotNull, so OnNew and OnItem depend on OnTransition having stored a
      // context first.
      get { return Check.NotNull(_context); }
    }

    protected AppContext AppContext
    {
      get { return Context.AppContext; }
    }

    public override BaseState OnTransition(ApplicationContext context)
    {
      _context = context;
      var newState = base.OnTransition(context);

      return ReferenceEquals(newState, this) == false ? newState : this;
    }

    public sealed override ClientConnectionState ConnectionState
    {
      get { return ClientConnectionState.Connected; }
    }

    public sealed override ContextAssociationState AssociationState
    {
      get { return ContextAssociationState.Associated; }
    }

    public override BaseState OnNone()
    {
      return new NoneItemState();
    }

    /// <summary>
    /// Every new item state receives the stored context, because its constructor fetches the item
    /// details from it.
    /// </summary>
    public override BaseState OnNew(SDKItemDetails details)
    {
      return new NewItemState(Context, details);
    }

    public override BaseState OnItem(SDKItemDetails details)
    {
      return new ItemState(Context, details);
    }
  }
}

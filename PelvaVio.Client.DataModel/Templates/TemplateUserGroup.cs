using System;

namespace PelvaVio.Client.DataModel.Templates
{
    /// <summary>
    /// A user group a folder template names: either a group the template creates (with its name
    /// and id) or a principal its access list refers to by moniker.
    /// </summary>
    public class TemplateUserGroup : IEquatable<TemplateUserGroup>
    {
        public TemplateUserGroup(string moniker)
        {
            Moniker = moniker ?? String.Empty;
            Name = Moniker;
        }

        internal TemplateUserGroup(BelnoRen.Proto.TemplateGroup group)
        {
            Moniker = group.Moniker;
            Name = group.Name;
            Rid = group.Rid;
            Create = group.Create;
        }

        public string Moniker { get; private set; }
        public string Name { get; set; }
        public int Rid { get; set; }
        /// <summary>Whether the template creates the group (else it refers to an existing one).</summary>
        public bool Create { get; set; }

        public BelnoRen.Proto.TemplateGroup Build()
        {
            return BelnoRen.Proto.TemplateGroup.CreateBuilder().SetMoniker(Moniker).SetName(Name).SetRid(Rid).SetCreate(Create).Build();
        }

        public bool Equals(TemplateUserGroup other)
        {
            return other != null && StringComparer.Ordinal.Equals(Moniker, other.Moniker);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TemplateUserGroup);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(Moniker);
        }

        public override string ToString()
        {
            return Moniker;
        }
    }
}

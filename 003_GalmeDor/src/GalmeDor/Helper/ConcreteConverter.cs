using System;
using GalmeDor.Models.Deserialization;

namespace GalmeDor.Helper
{
    // Reads a JSON object declared as TInterface into a new TConcrete.
    public class ConcreteConverter<TInterface, TConcrete> : ConcreteTypeConverter<TConcrete> where TConcrete : TInterface, new()
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(TInterface) || base.CanConvert(objectType);
    }
}

/*
 * Contract for anything that carries a driver's list of data values together with tyre stints.
 */
using System.Collections.Generic;

namespace JaltaNor.DAL.Entities.Base
{
    public interface IDriverDataValues
    {
        IList<DataValue> DataValues { get; set; }
        IEnumerable<TyresStint> Stints { get; set; }
    }
}

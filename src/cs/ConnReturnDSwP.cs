/*
 * Runs a named stored procedure on the cargo connection with the given parameter lists, returning
 * its DataSet.
 */
using System.Collections.Generic;
using System.Data;

namespace IXROLIX.cs
{
    public class ConnReturnDSwP
    {
        public DataSet ReturnDswP(string store, List<string> para, List<string> paravalue)
        {
            return new SIUD().ScripSIUD(HamDungChung._connectionStringCARGO, store, "swp", para, paravalue);
        }
    }
}

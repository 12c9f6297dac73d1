/*
 * A DataPackage of bytes; the list constructor copies the given bytes into the package.
 */
using System.Collections.Generic;

namespace QuareVel.Communication
{
    public class BinaryDataPackage : DataPackage<byte> { 
        
        public BinaryDataPackage(){}
        
        public BinaryDataPackage(List<byte> items)
        {
            this.Add(items);
        }
    
    }
}

/*
 * A LazyIO string type whose base is always constructed with size 256.
 */
using System;
using LazyIO;

namespace HaloMap
{
    public class String256 : LazyIO.String
    {
        public String256(int size) : base(256) {}
    }
}

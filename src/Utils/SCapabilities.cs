/*
 * Keeps device capabilities as bits in a BitArray indexed by EDeviceCapabilities values, and
 * converts them to and from an int bitmask. The Add and Remove methods set or clear one bit, the
 * Has methods read it through GetCapability, and ToNumberRepresentation rebuilds the int.
 * GetCapabilitiesGdprSignaturePhoto builds an instance with all three bits set.
 */
using System;
using System.Collections;
using FenneMex.Enum;

namespace FenneMex.Utils
{
    public class SCapabilities
    {
        public SCapabilities()
        {
            // Three bits, all cleared.
            capabilities = new BitArray(3, false);
        }

        /// <summary>
        /// Bit i of Values becomes index i. For example, 5 ("101") sets indexes 0 and 2. The array
        /// holds at least the three capabilities, as the default constructor's does, so a small
        /// value such as 0 can still take a capability later.
        /// </summary>
        public SCapabilities(int Values)
        {
            // The binary string lists the highest bit first, so digit i maps to index length - 1 -
            // i. For example, 6 is "110": indexes 2 and 1 are set, and index 0 is cleared.
            string representation = Convert.ToString(Values, 2);
            capabilities = new BitArray(Math.Max(representation.Length, 3), false);
            char[] c = representation.ToCharArray();
            int length = c.Length;
            for (int i = 0; i < length; i++)
            {
                bool b = c[i] == '0' ? false : true;
                int index = length - 1 - i;
                SetCapabilities(index, b);
            }
        }

        private void SetCapabilities(int index, bool value)
        {
            capabilities.Set(index, value);
        }

        private void UpdateCapabilities(Enum.Enum.EDeviceCapabilities capability, bool value)
        {
            // BitArray.Set throws ArgumentOutOfRangeException if the capability's value is at or
            // past Count. Reads through GetCapability return false in that case instead.
            capabilities.Set((int)capability, value);
        }

        public void AddPhotoCapabilities()
        {
            UpdateCapabilities(Enum.Enum.EDeviceCapabilities.Photo, true);
        }

        public void AddSignatureCapabilities()
        {
            UpdateCapabilities(Enum.Enum.EDeviceCapabilities.Signature, true);
        }

        public void AddConsensoCapabilities()
        {
            UpdateCapabilities(Enum.Enum.EDeviceCapabilities.Gdpr, true);
        }

        public void RemovePhotoCapabilities()
        {
            UpdateCapabilities(Enum.Enum.EDeviceCapabilities.Photo, false);
        }

        public void RemoveSignatureCapabilities()
        {
            UpdateCapabilities(Enum.Enum.EDeviceCapabilities.Signature, false);
        }

        public void RemoveConsensoCapabilities()
        {
            UpdateCapabilities(Enum.Enum.EDeviceCapabilities.Gdpr, false);
        }

        public bool HasGDPR()
        {
            return GetCapability(Enum.Enum.EDeviceCapabilities.Gdpr);
        }

        public bool HasSignature()
        {
            return GetCapability(Enum.Enum.EDeviceCapabilities.Signature);
        }

        public bool HasPhoto()
        {
            return GetCapability(Enum.Enum.EDeviceCapabilities.Photo);
        }

        public bool GetCapability(Enum.Enum.EDeviceCapabilities deviceCapability)
        {
            // An index past the array reads as false, so a short array never throws on a query.
            if ((int)deviceCapability >= capabilities.Count)
            {
                return false;
            }
            return capabilities.Get((int)deviceCapability);
        }

        public int ToNumberRepresentation()
        {
            int representation = 0;
            int count = capabilities.Count;
            for (int i = 0; i < count; i++)
            {
                if (capabilities[i].Equals(true))
                {
                    // Adds 2^i for each set bit. For example, bits 0 and 2 give 1 + 4 = 5, the
                    // inverse of the int constructor.
                    representation = representation + (int)Math.Pow(2, i);
                }
            }
            return representation;
        }

        public static SCapabilities GetCapabilitiesGdprSignaturePhoto()
        {
            SCapabilities capabilities = new SCapabilities();
            capabilities.AddConsensoCapabilities();
            capabilities.AddSignatureCapabilities();
            capabilities.AddPhotoCapabilities();
            return capabilities;
        }

        internal bool EmptyCapabilities()
        {
            // True when no bit is set.
            return ToNumberRepresentation() == 0;
        }

        /// <summary>
        /// The logarithm of Int32.MaxValue is just under 31, so the cast gives 30.
        /// </summary>
        static int MaxBit = (int)Math.Log(Int32.MaxValue, 2);
		private BitArray capabilities;
	}
}

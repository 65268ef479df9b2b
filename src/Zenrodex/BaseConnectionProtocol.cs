/*
 * Declares the value types for display, clock and memory-period settings, and the abstract sensor
 * operations that take them. Program's verbs call operations with the same names and signatures.
 */
using System;
using System.ComponentModel;

namespace Zenrodex
{
    /// <summary>
    /// Neither display enum has named values, so any parsed byte is cast straight in.
    /// </summary>
    public enum eAfficheParam1 : byte { }

    public enum eAfficheParam2 : byte { }

    public enum edtZone { US, EU }

    public enum edtDrapeau { AM, PM }

    public enum edtFlag2412 { Aff12, Aff24 }

    public enum eMem { Mem1Minute, Mem15Minutes, Mem60Minutes }

    /// <summary>
    /// Reads and settings of one sensor, whatever the line it is reached by.
    /// </summary>
    internal abstract class BaseConnectionProtocol
    {
        public abstract void Recuperation(BackgroundWorker worker);

        public abstract void EcritAffichage(eAfficheParam1 param1, eAfficheParam2 param2);

        public abstract void EcritDateTime(DateTime value, edtZone Zone, edtDrapeau Drapeau, edtFlag2412 Aff);

        public abstract bool EcritNom(string value);

        public abstract void EcritPeriodeMem(eMem Periode);

        public abstract bool IsMem1Heure();
    }
}

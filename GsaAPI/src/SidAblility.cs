/*
 * Base class that keeps a native BaseEntity pointer and reads its identifier string through
 * Module1.dhg, copying it into a managed string.
 */
namespace GsaAPI
{
	using System.Runtime.CompilerServices;
	using System;
	using System.Security;


	public class SidAblility
	{
		/// <summary>
		/// Leaves the pointer null until SetSidWrap is called.
		/// </summary>
		internal SidAblility()
		{
		}

		unsafe internal SidAblility(Pellenex.BaseEntity* pSidWrap)
		{
			m_pSidWrap = pSidWrap;
		}

		unsafe internal void SetSidWrap(Pellenex.BaseEntity* pSidWrap)
		{
			m_pSidWrap = pSidWrap;
		}

		unsafe public String Sid
		{
			get
			{
				string String = new string(Module1.GetStringBuffer(Module1.dhg(m_pSidWrap)));
                GC.KeepAlive(this);
				return String;
			}
		}

		unsafe private Pellenex.BaseEntity* m_pSidWrap;
	}
}

using UnityEngine;

namespace Corgi
{
	[System.SerializableAttribute]
	public class LockStack
	{
		private bool _isLock;

		public LockStack()
		{
			_isLock = false;
		}

		/// <summary>
		/// 스택 잠금 프로퍼티
		/// </summary>
		/// <returns>기잠금 상태면 false;</returns>
		public bool Lock()
		{
			// The lock is not reentrant: a second Lock before Free fails, even from the same
			// caller.
			if (_isLock)
			{
				return false;
			}

			_isLock = true;
			return true;
		}

		public void Free()
		{
			_isLock = false;
		}
	}

	public class LockStackBlock
	{
		private bool _isSuccess;
		LockStack _lockStack;
		/// <summary>
		/// The lock is taken once here. It stays held until Free is called on the LockStack.
		/// </summary>
		public LockStackBlock(LockStack lockStack)
		{
			_lockStack = lockStack;
			_isSuccess = lockStack.Lock();
		}
		~LockStackBlock()
		{
			//어쩌면 GC의 완료시점이 이 destructor전에 호출될 수 있기 때문에
			//_lockStack.Free()를 호출하지 않는다.
		}

		public bool IsSuccess()
		{
			return _isSuccess;
		}
	}
}

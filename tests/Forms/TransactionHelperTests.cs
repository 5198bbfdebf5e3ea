/*
 * Checks that both safe-commit helpers roll back when Commit throws and rethrow that same
 * exception, with and without an inner exception.
 */
using System;
using GALRIRIX.BLL;
using NORROTO;
using Xunit;

namespace Tests.Forms
{
    public class TransactionHelperTests
    {
        [Theory]
        [InlineData(true), InlineData(false)]
        public void AnotherCommitFailureIsRolledBackAndReachesTheCaller(bool withInner)
        {
            Exception failure = withInner ? new Exception("commit", new Exception("disk full")) : new Exception("disk full");
            // The proxy throws the stored failure on Commit and records that Rollback was called.
            ITransaction tr = Entity.Of<ITransaction>("CommitFails", failure);

            Assert.Same(failure, Record.Exception(() => TransactionHelper.SafeCommitOnDelete(null, tr)));
            Assert.True(Entity.Bag(tr).Values.ContainsKey("Rollback"));

            // A fresh proxy is used so that the first call's Rollback key cannot satisfy the
            // second check.
            tr = Entity.Of<ITransaction>("CommitFails", failure);
            Assert.Same(failure, Record.Exception(() => TransactionHelper.SafeCommitOnAddUnique(null, tr)));
            Assert.True(Entity.Bag(tr).Values.ContainsKey("Rollback"));
        }
    }
}

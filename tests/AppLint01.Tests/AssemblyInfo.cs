using Xunit;

// Word の代役とダイアログは一つのスレッドで順に動かす
[assembly: CollectionBehavior(DisableTestParallelization = true)]

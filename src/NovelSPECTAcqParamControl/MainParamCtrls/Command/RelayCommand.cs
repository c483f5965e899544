namespace NovelSPECTAcqParamControl.MainParamCtrls.Command
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    /// <summary>
    /// Represents the relay command.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// The excute.
        /// </summary>
        private readonly Action<object> m_excute;
        /// <summary>
        /// The can excute.
        /// </summary>
        private readonly Predicate<object> m_canExcute;
        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="excute"> The excute.</param>
        public RelayCommand(Action<object> excute)
        {
            m_excute = excute;
        }

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="excute">    The excute.</param>
        /// <param name="canExcute"> The can excute.</param>
        public RelayCommand(Action<object> excute, Predicate<object> canExcute)
        {
            m_excute = excute;
            m_canExcute = canExcute;
        }

        /// <summary>
        /// Determines whether this can execute.
        /// </summary>
        /// <param name="parameter"> The parameter.</param>
        /// <returns> true if this can execute, false if not.</returns>
        public bool CanExecute(object parameter)
        {
            if (m_canExcute == null)
            {
                return true;
            }

            return m_canExcute(parameter);
        }

        /// <summary>
        /// Executes.
        /// </summary>
        /// <param name="parameter"> The parameter.</param>
        public void Execute(object parameter)
        {

            // m_excute is not checked for null. A null action throws when the command runs.
            m_excute(parameter);
        }

        /// <summary>
        /// 添加或删除指定命令是否应执行的处理 程序。
        /// </summary>
        // 这段代码保证CanExecuteChanged能自动执行
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }

    public class RelayCommandExc : RelayCommand
    {
        private readonly Action excute;

        private readonly Func<Task> excuteTask;

        public RelayCommandExc(Action excute) : base(_ => { excute(); })
        {
            this.excute = excute;
        }

        /// <summary>
        /// The async lambda becomes async void. Execute returns at the first await, and any
        /// exception from the task surfaces on the synchronization context.
        /// </summary>
        public RelayCommandExc(Func<Task> excute) : base(async _ => {await excute();})
        {
            this.excuteTask = excute;
        }

        public RelayCommandExc(Action<object> excute) : base(excute)
        {
        }
    }
}

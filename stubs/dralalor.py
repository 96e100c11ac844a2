# Stand-in for the POS application: appends the time to a log opened by a relative path.
import datetime

with open("dralalor.log", "a") as log:
    log.write(datetime.datetime.now().isoformat() + "\n")

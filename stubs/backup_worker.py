# Stand-in for the POS's backup worker: writes a dated zip of its own folder into --destination.
import argparse, datetime, os, shutil

parser = argparse.ArgumentParser()
parser.add_argument("--destination", required=True)
destination = parser.parse_args().destination
folder = os.path.dirname(os.path.abspath(__file__))
shutil.make_archive(os.path.join(destination, "QuateLioPOS_" + datetime.date.today().isoformat()), "zip", folder)
